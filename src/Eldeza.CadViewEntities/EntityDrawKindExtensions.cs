namespace Eldeza.CadViewEntities;

/// <summary>
/// Расширения для <see cref="EntityDrawKind"/>.
/// </summary>
public static class EntityDrawKindExtensions
{
    /// <summary>
    /// Признак, что отрисовка является экземпляром оборудования.
    /// </summary>
    public static bool IsRealObject(this EntityDrawKind entityDrawKind) =>
        entityDrawKind is EntityDrawKind.RealObjectForExport or EntityDrawKind.RealObjectForVisualisation;

    /// <summary>
    /// Признак, что отрисовка не является экземпляром оборудования.
    /// </summary>
    public static bool IsNotRealObject(this EntityDrawKind entityDrawKind) =>
        entityDrawKind is EntityDrawKind.FakeObject or EntityDrawKind.PreviewForMovedObject;
}
