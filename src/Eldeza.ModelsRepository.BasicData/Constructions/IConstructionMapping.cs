using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Семейство привязки по назначению вложенной графики к конструкциям хост-объекта.
    /// </summary>
    [PredefinedFamily("{C06D50A1-2863-498D-90F3-6713C598F2E8}", "ConstructionMapping")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    [FacadeComparer(typeof(ConstructionMappingEqualityComparer))]
    public interface IConstructionMapping : ISingleFamilyFacade
    {
        /// <summary>
        /// Конструкция хост-объекта, из которой перенесено назначение.
        /// </summary>
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(HostConstructionId), "HostConstruction", "Construction", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        ProductInstanceId HostConstructionId { get; }
    }
}
