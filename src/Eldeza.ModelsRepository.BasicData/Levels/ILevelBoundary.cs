using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Levels
{
    /// <summary>
    /// Four locked offsets tie the level's axes to the underlay, separately for the back plane and
    /// the working area on X and Y.
    /// </summary>
    public interface ILevelBoundary : IDrawable, ISingleFamilyFacade
    {
        /// <summary>
        /// Смещение оси координат X от заднего плана подложки до оси координат уровня.
        /// </summary>
        [FamilyProperty("BackX", "AxisXBack", "DesignParameters", PropertyEditMode.Editable, lockState: LockState.AlwaysLock)]
        Length BackX { get; }
        /// <summary>
        /// Смещение оси координат X от рабочей области подложки до оси координат уровня.
        /// </summary>
        [FamilyProperty("AheadX", "AxisXAhead", "DesignParameters", PropertyEditMode.Editable, lockState: LockState.AlwaysLock)]
        Length AheadX { get; }
        /// <summary>
        /// Смещение оси координат Y от заднего плана подложки до оси координат уровня.
        /// </summary>
        [FamilyProperty("BackY", "AxisYBack", "DesignParameters", PropertyEditMode.Editable, lockState: LockState.AlwaysLock)]
        Length BackY { get; }
        /// <summary>
        /// Смещение оси координат Y от рабочей области подложки до оси координат уровня.
        /// </summary>
        [FamilyProperty("AheadY", "AxisYAhead", "DesignParameters", PropertyEditMode.Editable, lockState: LockState.AlwaysLock)]
        Length AheadY { get; }
    }
}
