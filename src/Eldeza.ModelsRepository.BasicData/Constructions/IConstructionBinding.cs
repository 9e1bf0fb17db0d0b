using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Семейство привязки вложенной графики к конструкции.
    /// </summary>
    [PredefinedFamily("{395389FA-3FB4-41B6-8364-99636D09C11F}", "ConstructionBinding")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    [FacadeComparer(typeof(ConstructionBindingEqualityComparer))]
    public interface IConstructionBinding : ISingleFamilyFacade
    {
        /// <summary>
        /// Конструкция привязки вложенной графики.
        /// </summary>
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(ConstructionId), "Construction", "Construction", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        ProductInstanceId ConstructionId { get; }
    }
}
