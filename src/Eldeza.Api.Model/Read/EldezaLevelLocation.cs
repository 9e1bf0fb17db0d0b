using Eldeza.Api.Model.Identifiers;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.Api.Model.Read;

/// <summary>
/// Уровень, прочитанный из репозитория: экземпляр уровня, путь к нему в составе изделия и его
/// размещение.
/// </summary>
public sealed class EldezaLevelLocation
{
    /// <summary>
    /// Изделие верхнего уровня, в составе которого найден уровень.
    /// </summary>
    public EldezaModelId? ContainerId { get; set; }

    /// <summary>
    /// Экземпляр уровня.
    /// </summary>
    public EldezaInstanceRef? LevelInstanceId { get; set; }

    /// <summary>
    /// Путь по именам изделий от корня, с именем уровня в скобках.
    /// </summary>
    public string Path { get; set; } = string.Empty;

    /// <summary>
    /// Размещение уровня; нет, если у экземпляра нет графической модели.
    /// </summary>
    public DtoTransformationMatrix? TransformationMatrix { get; set; }
}
