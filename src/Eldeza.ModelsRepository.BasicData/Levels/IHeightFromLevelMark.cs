/*
 * Declares the predefined HeightFromLevelMark family facade, which exposes one Meter: the
 * equipment height measured from the level elevation mark, in the Level group.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.BasicData.Levels
{
    /// <summary>
    /// Appending is limited by NotAppendable and equality goes through
    /// HeightFromLevelMarkEqualityComparer; the property attribute sets no lockState, so
    /// FamilyProperty's default applies.
    /// </summary>
    [PredefinedFamily("{680F609E-AA26-417F-92D2-551E21210568}", "HeightFromLevelMark")]
    [FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
    [FacadeComparer(typeof(HeightFromLevelMarkEqualityComparer))]
    public interface IHeightFromLevelMark : ISingleFamilyFacade
    {
        /// <summary>
        /// Высота расположения оборудования относительно отметки уровня.
        /// </summary>
        [FamilyProperty("HeightFromLevelMark", "HeightFromLevelMark", "Level", PropertyEditMode.Editable)]
        Meter HeightFromLevelMark { get; }
    }
}
