/*
 * Keeps a per-view cache of the layer data used to draw representations in step with drawing
 * databases. When a database is attached, its layer data is collected and added under the view id.
 * Before the database is detached, that entry is removed. InvalidateLayersData collects the data
 * again on demand, writes it into the cache and hands it back to the caller.
 */
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadViewEntities.Layers;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadLayers.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentLayersDataForDrawingCacheController : IConcurrentLayersDataForDrawingCacheController, IConcurrentDatabaseAttachReactor, IConcurrentDatabaseDetachReactor
{
	private readonly IConcurrentLayerDataForDrawingCache _layersDataForDrawingCache;

	public ConcurrentLayersDataForDrawingCacheController(IConcurrentLayerDataForDrawingCache layersDataForDrawingCache)
	{
		Guard.ThrowIf.Argument.IsNull(layersDataForDrawingCache, "layersDataForDrawingCache");
		_layersDataForDrawingCache = layersDataForDrawingCache;
	}

	public LayersDataForRepresentationsDrawing InvalidateLayersData(OpenCadObjectService openService, CadDatabaseCookie database, ViewId viewId)
	{
		Guard.ThrowIf.Argument.IsNull(database, "database");
		LayersDataForRepresentationsDrawing layersDataForRepresentationsDrawing = LayerUtils.CollectLayersDataForRepresentationsDrawing(openService, database);
		// The cache call is named to replace only an entry the view already has; the freshly
		// collected data is returned either way, so the caller always gets current layer data.
		_layersDataForDrawingCache.UpdateLayersDataForViewIfContains(viewId, layersDataForRepresentationsDrawing);
		return layersDataForRepresentationsDrawing;
	}

	public void DatabaseAttached(CadEnvironment cadEnvironment, CadDatabaseCookie database, DwgViewDocumentReference documentReference)
	{
		Guard.ThrowIf.Argument.IsNull(database, "database");
		// The environment must be initialized, since its open service is used to read the layers.
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, "cadEnvironment");
		LayersDataForRepresentationsDrawing layersData = LayerUtils.CollectLayersDataForRepresentationsDrawing(cadEnvironment.OpenCadObjectService, database);
		_layersDataForDrawingCache.AddLayersDataForView(documentReference.ViewId, layersData);
	}

	public void DatabaseWillBeDetached(CadEnvironment cadEnvironment, CadDatabaseCookie database, ViewId viewId)
	{
		// Only the view id is used here; the environment and database arguments are ignored.
		_layersDataForDrawingCache.RemoveLayersDataForView(viewId);
	}
}
