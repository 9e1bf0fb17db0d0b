using Eldeza.Api.Model.Identifiers;

namespace Eldeza.Api.Model.Read;

/// <summary>
/// Пространственная структура изделия, прочитанная из репозитория: здания с уровнями и комнатами,
/// а также уровни без здания и комнаты без уровня.
/// </summary>
public sealed class EldezaProductStructure
{
    /// <summary>
    /// Изделие.
    /// </summary>
    public EldezaModelId? ProductId { get; set; }

    /// <summary>
    /// Имя изделия.
    /// </summary>
    public string ProductName { get; set; } = string.Empty;

    /// <summary>
    /// Здания изделия.
    /// </summary>
    public List<EldezaBuildingDto> Buildings { get; } = new List<EldezaBuildingDto>();

    /// <summary>
    /// Уровни, не отнесенные ни к одному зданию.
    /// </summary>
    public List<EldezaLevelDto> LevelsWithoutBuilding { get; } = new List<EldezaLevelDto>();

    /// <summary>
    /// Комнаты, не отнесенные ни к одному уровню.
    /// </summary>
    public List<EldezaRoomDto> RoomsWithoutLevel { get; } = new List<EldezaRoomDto>();
}
