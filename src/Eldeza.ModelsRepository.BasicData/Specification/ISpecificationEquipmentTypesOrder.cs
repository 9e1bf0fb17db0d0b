/*
 * Declares a custom family facade holding a nullable list of equipment types as custom enum
 * values.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Specification
{
    [CustomFamilyFacade(FacadeId)]
    public interface ISpecificationEquipmentTypesOrder : ICustomFamilyFacade
    {
        /// <summary>
        /// Keeping the ids as public constants lets the attributes and other code share one
        /// literal.
        /// </summary>
        public const string FacadeId = "5165f611-e665-4267-9452-4bddb715a7c3";
        public const string EquipmentTypesPropertyId = "c41d9977-15fb-48c2-96aa-d063c0bd0277";
        [CustomFamilyProperty(EquipmentTypesPropertyId)]
        IReadOnlyList<CommonValueObjects.CustomEnumValue>? EquipmentTypes { get; }
    }
}
