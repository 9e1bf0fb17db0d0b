/*
 * Declares the call the layer reactor makes after rebuilding a view's layers data, to invalidate
 * representations of one changed layer in a document.
 */
using Eldeza.CadViewDocuments;
using Prisarix.CadInterop.Objects.Primitives;
using LayersData = Eldeza.CadViewEntities.Layers.LayersDataForRepresentationsDrawing;

namespace Eldeza.CadLayers.Reactors;

internal interface IConcurrentChangedLayerRepresentationsInvalidator
{
    void InvalidateLayersAndScheduleAffectedInstancesUpdate(
        DwgViewDocumentReference document,
        LayersData layersData,
        ObjectId changedLayerId);
}
