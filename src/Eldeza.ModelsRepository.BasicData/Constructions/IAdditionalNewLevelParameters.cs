using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Семейство дополнительные параметры нового уровня.
    /// </summary>
    [PredefinedFamily("{CD569457-F820-48FB-AD62-89D163CA69D1}", "AdditionalNewLevelParameters")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    [FacadeComparer(typeof(AdditionalNewLevelParametersEqualityComparer))]
    public interface IAdditionalNewLevelParameters : ISingleFamilyFacade
    {
        /// <summary>
        /// Отметка создаваемого уровня.
        /// </summary>
        [FamilyProperty(nameof(LevelElevationMark), "LevelElevationMark", "Level", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        Meter LevelElevationMark { get; }
    }
}
