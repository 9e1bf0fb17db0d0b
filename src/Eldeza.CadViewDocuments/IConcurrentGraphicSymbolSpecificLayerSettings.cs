namespace Eldeza.CadViewDocuments;

/// <summary>
/// The graphic symbols' own layer settings (the settings branch "graphic symbols' layer-specific settings").
/// </summary>
public interface IConcurrentGraphicSymbolSpecificLayerSettings
{
    /// <summary>
    /// Whether a graphic symbol's entities are put on the graphic symbols' layer when its block is brought into a view's
    /// drawing; otherwise they keep the layers of the symbol's file.
    /// </summary>
    bool ApplyLayerSettings { get; }
}
