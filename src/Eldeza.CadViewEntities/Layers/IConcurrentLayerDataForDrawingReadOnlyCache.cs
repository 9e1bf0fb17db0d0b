/*
 * Read-only lookup of layer drawing data by view identifier, returning success as a bool and the
 * data through an out parameter.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.Layers
{
    public interface
        IConcurrentLayerDataForDrawingReadOnlyCache
    {
        bool TryGetLayersDataForView(
            ViewId viewId,
            out LayersDataForRepresentationsDrawing layersData);
    }
}
