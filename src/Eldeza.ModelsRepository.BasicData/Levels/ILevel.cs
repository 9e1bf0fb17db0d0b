using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Levels
{
    /// <summary>
    /// A storey combines drawing boundaries, product filtering and auxiliary graphics; label and
    /// name are each instance's own (unlocked at the empty context).
    /// </summary>
    [PredefinedFamily("{DB5DA313-FCB2-4E69-8E89-B895C4A8963E}", "Level")]
    [FacadeComparer(typeof(LevelEqualityComparer))]
    public interface ILevel : ILevelBoundary, IProductFilter, IAuxiliaryGraphics
    {
        /// <summary>
        /// Обозначение
        /// </summary>
        [FamilyProperty("Label", "LevelNumber", "Level", PropertyEditMode.Editable, lockState: LockState.AlwaysUnlockOnEmptyContext)]
        string? Label { get; }
        /// <summary>
        /// Имя уровня
        /// </summary>
        [FamilyProperty("StoreyName", "LevelName", "Level", PropertyEditMode.Editable, lockState: LockState.AlwaysUnlockOnEmptyContext)]
        string? LevelName { get; }
    }
}
