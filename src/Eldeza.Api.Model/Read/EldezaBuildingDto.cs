using Eldeza.Api.Model.Identifiers;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.Api.Model.Read;

/// <summary>
/// Здание, прочитанное из репозитория, с его уровнями.
/// </summary>
public sealed class EldezaBuildingDto
{
    /// <summary>
    /// Экземпляр здания.
    /// </summary>
    public EldezaInstanceRef? BuildingInstanceId { get; set; }

    /// <summary>
    /// Имя здания.
    /// </summary>
    public string BuildingName { get; set; } = string.Empty;

    /// <summary>
    /// Путь по именам изделий от корня.
    /// </summary>
    public string Path { get; set; } = string.Empty;

    /// <summary>
    /// Размещение здания.
    /// </summary>
    public DtoTransformationMatrix? TransformationMatrix { get; set; }

    /// <summary>
    /// Уровни здания.
    /// </summary>
    public List<EldezaLevelDto> Levels { get; } = new List<EldezaLevelDto>();
}
