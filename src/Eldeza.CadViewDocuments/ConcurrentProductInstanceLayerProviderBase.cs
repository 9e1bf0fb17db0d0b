/*
 * Decides the layer override for an instance on a view, with the two lookups supplied by derived
 * classes. A user-defined layer wins. Otherwise, in 2D documents only, an instance with a graphic
 * symbol on the view is put on the Element layer name.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities.Layers;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

public abstract class ConcurrentProductInstanceLayerProviderBase : IConcurrentProductInstanceLayerProvider
{
    private readonly IConcurrentLayerNameProvider _layerNameProvider;

    protected ConcurrentProductInstanceLayerProviderBase(IConcurrentLayerNameProvider layerNameProvider)
    {
        Guard.ThrowIf.Argument.IsNull(layerNameProvider);
        _layerNameProvider = layerNameProvider;
    }

    /// <summary>
    /// The user-defined check comes first, so a user choice overrides the Element layer even in 2D
    /// documents. In 3D documents HasGraphicSymbol is never called and the result is false unless a
    /// user-defined layer exists.
    /// </summary>
    public bool TryGetOverridenLayerName(ProductInstanceId productInstanceId, ViewId viewId, bool is2DDocument, [MaybeNullWhen(false)] out string layerName)
    {
        if (TryGetUserDefinedLayerName(productInstanceId, viewId, out layerName))
            return true;

        if (is2DDocument && HasGraphicSymbol(productInstanceId, viewId))
        {
            layerName = _layerNameProvider.GetLayerName(Layer.Element, is2DDocument);
            return true;
        }
        
        layerName = null;
        return false;
    }

    public abstract bool TryGetUserDefinedLayerName(ProductInstanceId productInstanceId, ViewId viewId, [MaybeNullWhen(false)] out string layerName);
    protected abstract bool HasGraphicSymbol(ProductInstanceId productInstanceId, ViewId viewId);
}
