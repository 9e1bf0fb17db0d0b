using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Версии IFC, которые программа читает и записывает.
/// </summary>
[PublicAPI]
public static class IfcVersions
{
    /// <summary>
    /// Поддерживаемые версии: IFC 2x3 и IFC 4 (для них есть чтение единиц и построители модели).
    /// </summary>
    public static IReadOnlyList<IfcVersion> SupportedVersions { get; } = new[] { IfcVersion.Ifc2x3, IfcVersion.Ifc4 };
}
