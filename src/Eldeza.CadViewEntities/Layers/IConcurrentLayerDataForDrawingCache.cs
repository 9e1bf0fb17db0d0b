/*
 * Writable side of a per-view cache of layer drawing data, adding to the read-only lookup an add,
 * an update that carries an IfContains condition, and removal by view identifier.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.Layers
{
    public interface
        IConcurrentLayerDataForDrawingCache :
            IConcurrentLayerDataForDrawingReadOnlyCache
    {
        void AddLayersDataForView(
            ViewId viewId,
            LayersDataForRepresentationsDrawing layersDataForDrawing);

        void UpdateLayersDataForViewIfContains(
            ViewId viewId,
            LayersDataForRepresentationsDrawing layersDataForDrawing);

        void RemoveLayersDataForView(ViewId viewId);
    }
}
