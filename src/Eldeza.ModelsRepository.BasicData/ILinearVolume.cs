using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к данным проекций линейного объема.
    /// </summary>
    [FacadeComparer(typeof(LinearVolumeEqualityComparer))]
    [PredefinedFamily("{371447F7-F63B-47EB-85DF-D586F9EBC5EE}", "LinearVolume")]
    public interface ILinearVolume:
        ISpaceDrawable,
        ISingleFamilyFacade
    {
        /// <summary>
        /// Получает длину.
        /// </summary>
        [FamilyProperty("Length", "Length", "Geometry", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        Length Length { get; }

        /// <summary>
        /// Получает значения длины, к которой надо растянуть линейный объем.
        /// </summary>
        [FamilyProperty("TargetLength", "TargetLength", "Geometry", PropertyEditMode.ReadOnly, null, LockState.AlwaysUnlockOnEmptyContext)]
        Distance TargetLength { get; }

        /// <summary>
        /// Получает признак того, что линейный объем помещен в последний элемент.
        /// </summary>
        [FamilyProperty("IsLastElement", "IsLastElement", "Geometry", PropertyEditMode.ReadOnly, null, LockState.AlwaysUnlockOnEmptyContext)]
        bool IsLastElement { get; }

        /// <summary>
        /// Получает профиль входа.
        /// </summary>
        [FamilyProperty("InProfile", "InProfile", "InProfile", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        PipeProfileType InProfile { get; }

        /// <summary>
        /// Получает ширину входа.
        /// </summary>
        [FamilyProperty("InWidth", "Height", "InProfile", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        Length InWidth { get; }

        /// <summary>
        /// Получает высоту входа.
        /// </summary>
        [FamilyProperty("InHeight", "Width", "InProfile", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        Length InHeight { get; }

        /// <summary>
        /// Получает профиль выхода.
        /// </summary>
        [FamilyProperty("OutProfile", "OutProfile", "OutProfile", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        PipeProfileType OutProfile { get; }

        /// <summary>
        /// Получает ширину выхода.
        /// </summary>
        [FamilyProperty("OutWidth", "Height", "OutProfile", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        Length OutWidth { get; }

        /// <summary>
        /// Получает высоту выхода.
        /// </summary>
        [FamilyProperty("OutHeight", "Width", "OutProfile", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        Length OutHeight { get; }
    }
}
