/*
 * Declares the updater that the layer reactor uses to adjust user-defined layer references when a
 * layer is erased, given the remaining layer names, or when a layer is renamed.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadLayers.Reactors;

internal interface IConcurrentUserDefinedLayerReferencesUpdater
{
    void UpdateReferencesOnRemovedLayer(
        ViewId viewId,
        string layerName,
        ObjectId layerObjectId,
        ConstantList<string> availableLayersNames);

    void UpdateReferencesOnRenamedLayer(
        ViewId viewId,
        string oldLayerName,
        string newLayerName);
}
