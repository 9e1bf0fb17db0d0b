using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// The graphic symbols' layer-specific settings as the application starts with them: a symbol's entities go on the
/// graphic symbols' layer, as Eldeza.LayersSettings's layer settings give that layer for the symbols (the settings branch's editor,
/// Eldeza.Settings.RepresentationProviders's view model, is in no file, so nothing changes them yet).
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentGraphicSymbolSpecificLayerSettings : IConcurrentGraphicSymbolSpecificLayerSettings
{
    public ConcurrentGraphicSymbolSpecificLayerSettings()
    {
        ApplyLayerSettings = true;
    }

    public bool ApplyLayerSettings { get; }
}
