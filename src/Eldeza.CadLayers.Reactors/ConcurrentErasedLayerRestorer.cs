/*
 * Un-erases a layer table record that was deleted from the drawing behind a view, running the work
 * through the CAD context executor. The view id leads to a view document, that document to its
 * drawing database, and the database to a CAD document, which is locked while the layer record is
 * opened for write. If any lookup fails, or the record is not erased, nothing changes.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Services;
using Eldeza.CadViewDocuments;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadLayers.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentErasedLayerRestorer : IConcurrentErasedLayerRestorer
{
	private readonly IConcurrentCadContextExecutor _cadContextExecutor;
	private readonly IConcurrentReadOnlyDwgViewDocumentContainer _dwgViewDocumentContainer;

	public ConcurrentErasedLayerRestorer(IConcurrentCadContextExecutor cadContextExecutor, IConcurrentReadOnlyDwgViewDocumentContainer dwgViewDocumentContainer)
	{
		Guard.ThrowIf.Argument.IsNull(cadContextExecutor, "cadContextExecutor");
		Guard.ThrowIf.Argument.IsNull(dwgViewDocumentContainer, "dwgViewDocumentContainer");
		_cadContextExecutor = cadContextExecutor;
		_dwgViewDocumentContainer = dwgViewDocumentContainer;
	}

	public void ScheduleRestore(ViewId viewId, ObjectId deletedLayerObjectId)
	{
		_cadContextExecutor.Send(delegate(CadEnvironment environment)
		{
			if (_dwgViewDocumentContainer.TryGetDocument(viewId, out var document) && environment.CadDatabaseProvider.TryProvide(document.DwgDatabaseId, out var result))
			{
				CadDocumentCookie cadDocumentCookie = environment.DocManager.Document(result);
				if ((object)cadDocumentCookie != null)
				{
					using (cadDocumentCookie.LockIt())
					{
						// openErased is set because the record being looked up is expected to be
						// erased already.
						if (environment.OpenCadObjectService.TryOpen<IDbLayerTableRecord>(deletedLayerObjectId, OpenMode.ForWrite, openErased: true, out var obj))
						{
							using CadObjectCookie<IDbLayerTableRecord> cadObjectCookie = obj.ToCookie();
							// The erased check keeps a record that is already live from being
							// touched or triggering a regen.
							if (obj.IsErased())
							{
								obj.Erase(erasing: false);
								// A regen is requested only after a record was actually restored.
								environment.DocManager.Regen();
							}
						}
					}
				}
			}
		});
	}
}
