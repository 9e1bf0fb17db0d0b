using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к данным прототипа продукта.
    /// </summary>
    [PredefinedFamily("{114FADBE-0ECA-4CE3-A3E8-5F4C1D4F4265}", "Prototype")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    [FacadeComparer(typeof(PrototypeEqualityComparer))]
    public interface IPrototype:
        ISingleFamilyFacade
    {
        /// <summary>
        /// Получает количество экземпляров прототипа продукта на активном виде.
        /// </summary>
        [FamilyProperty("Count", "InstancesCount", "Prototype", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        uint InstancesCount
        {
            // Getter only; the stored "Count" value is locked for value calculation, so it is
            // computed rather than set by hand. Being uint, it is never negative and is zero when
            // the active view holds no instances.
            get;
        }
    }
}
