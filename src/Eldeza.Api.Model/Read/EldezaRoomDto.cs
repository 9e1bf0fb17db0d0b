using Eldeza.Api.Model.Identifiers;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.Api.Model.Read;

/// <summary>
/// Комната, прочитанная из репозитория.
/// </summary>
public sealed class EldezaRoomDto
{
    /// <summary>
    /// Экземпляр комнаты.
    /// </summary>
    public EldezaInstanceRef? RoomInstanceId { get; set; }

    /// <summary>
    /// Уровень комнаты; нет, если комната не отнесена к уровню.
    /// </summary>
    public EldezaInstanceRef? LevelInstanceId { get; set; }

    /// <summary>
    /// Номер комнаты.
    /// </summary>
    public string? Number { get; set; }

    /// <summary>
    /// Имя комнаты.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Высота комнаты, мм.
    /// </summary>
    public double? Height { get; set; }

    /// <summary>
    /// Опорные точки контура комнаты.
    /// </summary>
    public List<DtoPosition3D> ReferencePoints { get; set; } = new List<DtoPosition3D>();

    /// <summary>
    /// Путь по именам изделий от корня.
    /// </summary>
    public string Path { get; set; } = string.Empty;

    /// <summary>
    /// Размещение комнаты.
    /// </summary>
    public DtoTransformationMatrix? TransformationMatrix { get; set; }
}
