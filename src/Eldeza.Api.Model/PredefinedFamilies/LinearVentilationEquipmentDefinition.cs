/*
 * Describes the "Air duct" family: four exchange property descriptions give its equivalent
 * diameter and absolute roughness as Length, its length as Distance, and its coordinates and
 * orientation as a TransformationMatrix. Each description pairs a key that matches its property
 * name with a display name and a group, "Air duct" or "Graphic element", and passes an empty
 * fourth argument. The constructor hands off to the base class's Initialize, and FamilyName
 * supplies the family's name.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.ObjectsClassification;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using System.Linq.Expressions;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    /// <summary>
    /// Linear ventilation equipment definition
    /// </summary>
    [FamilyDefinitionId("067ecd4f-2824-4107-8fc4-03bb29e29ecf")]
    public sealed class LinearVentilationEquipmentDefinition : FamilyDefinitionBase
    {
        /// <summary>
        /// Equivalent diameter
        /// </summary>
        /// <value>Equivalent diameter</value>
        /// <remarks>Equivalent diameter</remarks>
        public IExchangePropertyDescription<Length> EquivalentDiameter { get; } = new ExchangePropertyDescription<Length>("EquivalentDiameter", "Equivalent diameter", "Air duct", "");

        /// <summary>
        /// Absolute roughness
        /// </summary>
        /// <value>Absolute roughness</value>
        /// <remarks>Absolute roughness</remarks>
        public IExchangePropertyDescription<Length> AbsoluteRoughness { get; } = new ExchangePropertyDescription<Length>("AbsoluteRoughness", "Absolute roughness", "Air duct", "");

        /// <summary>
        /// Length
        /// </summary>
        /// <value>Length</value>
        /// <remarks>Length</remarks>
        public IExchangePropertyDescription<Distance> Length { get; } = new ExchangePropertyDescription<Distance>("Length", "Length", "Air duct", "");

        /// <summary>
        /// Transformation
        /// </summary>
        /// <value>Transformation</value>
        /// <remarks>Element's coordinates and orientation</remarks>
        public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } = new ExchangePropertyDescription<TransformationMatrix>("Transformation", "Coordinates and orientation", "Graphic element", "");

        /// <summary>
        /// Инициализировать параметры
        /// </summary>
        public LinearVentilationEquipmentDefinition()
        {
            // Auto-property initializers run before the constructor body, so all four property
            // descriptions already exist when Initialize is called; calling Initialize from a
            // field initializer or a base constructor would run before they were assigned.
            Initialize();
        }

        /// <summary>
        /// Family name
        /// </summary>
        protected override string FamilyName => "Air duct";
    }
}
