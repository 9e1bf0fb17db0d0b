/*
 * Declares the facade for the predefined Building family. The attributes bind the interface to its
 * family identifier and to BuildingEqualityComparer for equality. Drawing and auxiliary graphics
 * members come from the base interfaces.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using static Eldeza.ModelsRepository.PredefinedFamilies.Enums.PropertyEditMode;
using FamilyElementPresentationTexts = Eldeza.ModelsRepository.BasicData.Resources.Strings;

namespace Eldeza.ModelsRepository.BasicData.Building
{
    /// <summary>
    /// Интерфейс для работы с семейством <c>Building</c> - "Здание, сооружение".
    /// </summary>
    [PredefinedFamily("{51E6867B-F898-4E0D-84B5-0449D75E2476}", nameof(Building))]
    [FacadeComparer(typeof(BuildingEqualityComparer))]
    public interface IBuilding: ISingleFamilyFacade, IDrawable, IAuxiliaryGraphics
    {
        /// <summary>
        /// Maps to the family property named "Number" rather than to the member's own name. The
        /// edit mode and the lock state are set explicitly here.
        /// </summary>
        [FamilyProperty(
            "Number",
            nameof(FamilyElementPresentationTexts.BuildingName),
            nameof(Building),
            editMode: Editable,
            lockState: LockState.AlwaysUnlockOnEmptyContext
            )]
        public string BuildingName { get; }
    }
}
