/*
 * Declares the predefined AdditionalLevelParameters family facade, which exposes one level
 * elevation mark as a Meter in the Level group.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.BasicData.Levels
{
    /// <summary>
    /// The family is NotAppendable and compared by AdditionalLevelParametersEqualityComparer, and
    /// its property uses AlwaysLock, whereas the HeightFromLevelMark property passes no lock state.
    /// </summary>
    [PredefinedFamily("{6127063C-3ECD-437E-873E-B04A17FF8502}", "AdditionalLevelParameters")]
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [FacadeComparer(typeof(AdditionalLevelParametersEqualityComparer))]
    public interface IAdditionalLevelParameters : ISingleFamilyFacade
    {
        /// <summary>
        /// Отметка уровня.
        /// </summary>
        [FamilyProperty("LevelElevationMark", "LevelElevationMark", "Level", PropertyEditMode.Editable, lockState: LockState.AlwaysLock)]
        Meter LevelElevationMark { get; }
    }
}
