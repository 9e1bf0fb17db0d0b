using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к данным точки подключения.
    /// </summary>
    public interface IConnectionPoint
    {
        /// <summary>
        /// Получает профиль точки подключения.
        /// </summary>
        [FamilyProperty("Profile", "ConnectionPointProfile", "ConnectionPoint", PropertyEditMode.ReadOnly, null, LockState.AlwaysUnlockOnEmptyContext)]
        PipeProfileType Profile { get; }

        /// <summary>
        /// Получает ширину точки подключения.
        /// </summary>
        [FamilyProperty("Width", "ConnectionPointHeight", "ConnectionPoint", PropertyEditMode.ReadOnly, null, LockState.AlwaysUnlockOnEmptyContext)]
        Length Width { get; }

        /// <summary>
        /// Получает высоту точки подключения.
        /// </summary>
        [FamilyProperty("Height", "ConnectionPointWidth", "ConnectionPoint", PropertyEditMode.ReadOnly, null, LockState.AlwaysUnlockOnEmptyContext)]
        Length Height { get; }

        /// <summary>
        /// Получает кол-во слотов для выравнивания.
        /// </summary>
        [FamilyProperty("AlignmentSlotCount", "AlignmentSlotCount", "ConnectionPoint", PropertyEditMode.ReadOnly, 
            null, LockState.AlwaysUnlockOnEmptyContext, "ConnectionPointSlotClarification")]
        uint AlignmentSlotCount { get; }
    }
}
