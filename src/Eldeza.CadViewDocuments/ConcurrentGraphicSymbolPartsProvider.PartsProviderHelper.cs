/*
 * Serves the scoped parts-provider interface by forwarding both calls unchanged to
 * PartsProviderHelper, adding no checks, caching or state of its own.
 */
namespace Eldeza.CadViewDocuments;

using Eldeza.Interceptors;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Container;
using Eldeza.GraphicSymbol;
using Prisarix.CadInterop.Objects.Primitives;

[LifetimeManager(typeof(IConcurrentGraphicSymbolPartsProvider), LifetimeRequirement.Scoped)]
[LoggingInterceptor]
sealed class ConcurrentGraphicSymbolPartsProvider(PartsProviderHelper partsProviderHelper) : IConcurrentGraphicSymbolPartsProvider
{
    public ObjectId GetOrAddBlockTableRecord(CadController cadController, string dwgPath, bool is2DDocument, Layer layer, bool applyLayerSettings)
    {
        // The arguments and the returned ObjectId pass through as they are, and how an existing
        // block is handled is decided by the helper.
        return partsProviderHelper.GetOrAddBlockTableRecord(cadController, dwgPath, is2DDocument, layer, applyLayerSettings);
    }

    public string PathToBlockTableRecordName(string dwgPath)
    {
        return partsProviderHelper.PathToBlockTableRecordName(dwgPath);
    }
}
