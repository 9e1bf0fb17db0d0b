#nullable enable

namespace Eldeza.CadViewEntities;

/// <summary>
/// Tells apart why an entity is drawn: as a drag preview, as a moved object preview, for display,
/// or for export.
/// </summary>
public enum EntityDrawKind {
    FakeObject,

    PreviewForMovedObject,

    RealObjectForVisualisation,

    RealObjectForExport,

    /// <summary>
    /// A quick draw of the view, in which auxiliary graphics (construction markers) are left out.
    /// </summary>
    FastView
}
