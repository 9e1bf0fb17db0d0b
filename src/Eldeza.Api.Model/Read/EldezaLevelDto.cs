using Eldeza.Api.Model.Identifiers;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.Api.Model.Read;

/// <summary>
/// Уровень, прочитанный из репозитория, с его комнатами.
/// </summary>
public sealed class EldezaLevelDto
{
    /// <summary>
    /// Экземпляр уровня.
    /// </summary>
    public EldezaInstanceRef? LevelInstanceId { get; set; }

    /// <summary>
    /// Здание уровня; нет, если уровень не отнесен к зданию.
    /// </summary>
    public EldezaInstanceRef? BuildingInstanceId { get; set; }

    /// <summary>
    /// Метка уровня.
    /// </summary>
    public string? Label { get; set; }

    /// <summary>
    /// Имя уровня.
    /// </summary>
    public string? LevelName { get; set; }

    /// <summary>
    /// Граница уровня назад по X, мм.
    /// </summary>
    public double? BackX { get; set; }

    /// <summary>
    /// Граница уровня вперед по X, мм.
    /// </summary>
    public double? AheadX { get; set; }

    /// <summary>
    /// Граница уровня назад по Y, мм.
    /// </summary>
    public double? BackY { get; set; }

    /// <summary>
    /// Граница уровня вперед по Y, мм.
    /// </summary>
    public double? AheadY { get; set; }

    /// <summary>
    /// Путь по именам изделий от корня.
    /// </summary>
    public string Path { get; set; } = string.Empty;

    /// <summary>
    /// Размещение уровня.
    /// </summary>
    public DtoTransformationMatrix? TransformationMatrix { get; set; }

    /// <summary>
    /// Комнаты уровня.
    /// </summary>
    public List<EldezaRoomDto> Rooms { get; } = new List<EldezaRoomDto>();
}
