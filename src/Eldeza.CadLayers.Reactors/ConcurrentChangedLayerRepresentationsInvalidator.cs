/*
 * Refreshes the layer state of every view representation in a document after one layer changes,
 * and schedules a data update and redraw for those tied to that layer. Each representation is
 * tested against the changed layer both before and after its layers are invalidated. Ids go into a
 * pooled list that is returned to the pool when the method ends.
 */
using System.Collections.Generic;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using static Eldeza.CadViewEntities.Layers.LayerUtils;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Extensions;

namespace Eldeza.CadLayers.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentChangedLayerRepresentationsInvalidator : IConcurrentChangedLayerRepresentationsInvalidator
{
	private readonly IConcurrentLayerNameProvider _layerNameProvider;

	public ConcurrentChangedLayerRepresentationsInvalidator(IConcurrentLayerNameProvider layerNameProvider)
	{
		Guard.ThrowIf.Argument.IsNull(layerNameProvider, "layerNameProvider");
		_layerNameProvider = layerNameProvider;
	}

	public void InvalidateLayersAndScheduleAffectedInstancesUpdate(DwgViewDocumentReference document, LayersDataForRepresentationsDrawing layersData, ObjectId changedLayerId)
	{
		// layersData must be an initialized struct; a default value throws before any
		// representation is touched.
		Guard.ThrowIf.Argument.IsStructNotInitialized(layersData.IsValid, "layersData");
		using PooledObjectHandler<List<InstanceId>> pooledObjectHandler = Eldeza.CollectionsObjectPools.ListPool<InstanceId>.Instance.GetHandler(out List<InstanceId> result);
		foreach (IViewRepresentation viewRepresentation in ((IConcurrentReadOnlyDwgViewDocumentObjectIdMap)document.DwgViewDocumentObjectIdMap).ViewRepresentations)
		{
			// Tested before invalidation because the new layer data can change which layer the
			// representation reports; without this, a representation that moved off the changed
			// layer would not be redrawn.
			bool flag = DoesReferenceLayerBySelfOrNested(viewRepresentation, changedLayerId);
			viewRepresentation.InvalidateLayers(new LayersController(_layerNameProvider, layersData));
			// The second test catches representations that only reference the changed layer after
			// invalidation.
			if (flag || DoesReferenceLayerBySelfOrNested(viewRepresentation, changedLayerId))
			{
				result.Add(viewRepresentation.Id.AsUntyped());
			}
		}
		// The scene controller is only called when at least one representation was affected.
		if (result.Count != 0)
		{
			document.SceneUpdateController.ScheduleUpdateDataAndRedrawInstances((IEnumerable<InstanceId>)result.AsReadOnly());
		}
	}

	private static bool DoesReferenceLayerBySelfOrNested(IViewRepresentation viewRepresentation, ObjectId layerId)
	{
		return viewRepresentation.IsTrueForSelfOrVisibleNested((IViewRepresentation representation) => representation.LayerId.Equals(layerId));
	}
}
