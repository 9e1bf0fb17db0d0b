/*
 * Gives a newly deserialized SpaceRigidViewEntity its view representation mediator. The entity
 * must have no mediator yet. The setter finds the view document the entity belongs to and reads
 * that document's data and the entity's drawable data from the caches. It builds a representation,
 * wraps it in a mediator with the document's scene graphics controller and attaches it. If any
 * lookup or creation step fails, the method returns quietly and leaves the entity without a
 * mediator. The document is looked up first by the entity's own database. Only if that fails is
 * the active document used, and only when the entity's database is not open as a document in the
 * document manager.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.DeserializationReactors;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.Container;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewDocuments.Synchronization;

[CadReactor]
internal sealed class DeserializedObjectRepresentationSetter :
	IDbObjectDeserializationReactor<IProjectLifetimeTag>
{
	private readonly IConcurrentDataCache<IDwgViewData> _documentsDataCache;
	private readonly IConcurrentRepresentationFactory _representationFactory;
	private readonly IConcurrentDwgViewDocumentContainer _documentContainer;
	private readonly IConcurrentDataCache<IDrawableObjectData> _drawableFamilyDataCache;
	private readonly RepresentationCreationContext _representationCreationContext;
	private readonly ILifetime _lifetime;
	private readonly IFactory<IViewRepresentation, ISceneGraphicsController, IViewRepresentationMediator>
		_mediatorFactory;

	public DeserializedObjectRepresentationSetter(
		IConcurrentDataCache<IDwgViewData> documentsDataCache,
		IConcurrentRepresentationFactory representationFactory,
		IConcurrentDwgViewDocumentContainer documentContainer,
		IConcurrentDataCache<IDrawableObjectData> drawableFamilyDataCache,
		ILifetime lifetime,
		IFactory<IViewRepresentation, ISceneGraphicsController, IViewRepresentationMediator> mediatorFactory,
		IConcurrentRepresentationCreationContextProvider representationCreationContextProvider)
	{
		Guard.ThrowIf.Argument.IsNull(representationCreationContextProvider);
		Guard.ThrowIf.Argument.IsNull(lifetime);
		Guard.ThrowIf.Argument.IsNull(mediatorFactory);
		Guard.ThrowIf.Argument.IsNull(drawableFamilyDataCache);
		Guard.ThrowIf.Argument.IsNull(documentContainer);
		Guard.ThrowIf.Argument.IsNull(representationFactory);
		Guard.ThrowIf.Argument.IsNull(documentsDataCache);

		_documentsDataCache = documentsDataCache;
		_representationFactory = representationFactory;
		_documentContainer = documentContainer;
		_drawableFamilyDataCache = drawableFamilyDataCache;
		_lifetime = lifetime;
		_mediatorFactory = mediatorFactory;
		// The context is read once here, so this instance keeps using the object the provider
		// returned at construction.
		_representationCreationContext = representationCreationContextProvider.Context;
	}

	/// <summary>
	/// Non-entity objects need no representation, so this overload does nothing.
	/// </summary>
	public void ObjectDeserialized(CadEnvironment cadEnvironment, CadDbObjectBase cadDbObjectBase)
	{
	}

	public void ObjectDeserialized(CadEnvironment cadEnvironment, CadDbEntityBase cadDbEntityBase)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		Guard.ThrowIf.Argument.IsNull(cadDbEntityBase);

		if (cadDbEntityBase is not SpaceRigidViewEntity spaceRigidViewEntity)
		{
			return;
		}

		// An entity that already has a mediator is left as is, so a second deserialization does
		// not replace it.
		if (spaceRigidViewEntity.RepresentationMediator is not null)
		{
			return;
		}

		if (!TryGetViewDocument(cadEnvironment, spaceRigidViewEntity, out var document))
		{
			return;
		}

		// Document data is keyed by the document's ViewId, while drawable data below is keyed by
		// the entity's PersistInstanceId. Both entries must exist.
		if (!_documentsDataCache.TryGetCacheEntry(document.ViewId.AsUntyped(), out var documentData))
		{
			return;
		}

		var instanceId = spaceRigidViewEntity.PersistInstanceId;

		if (!_drawableFamilyDataCache.TryGetCacheEntry(instanceId, out var drawableFamilyData))
		{
			return;
		}

		if (!_representationFactory.TryCreateViewRepresentation(documentData, drawableFamilyData,
			_representationCreationContext, out var representation))
		{
			return;
		}

		var sceneGraphicsController = document.SceneGraphicsController;
		// The mediator is created under this setter's lifetime.
		var mediator = _mediatorFactory.Create(_lifetime, representation, sceneGraphicsController);
		spaceRigidViewEntity.SetUpEntity(mediator, document.AssociativityCadObjectService);
	}

	private bool TryGetViewDocument(CadEnvironment cadEnvironment, SpaceRigidViewEntity spaceRigidViewEntity, out DwgViewDocumentReference document)
	{
		var entityDatabase = spaceRigidViewEntity.GetDatabase();
		// The || makes the active-document fallback run only when the entity's own database is not
		// a known view document.
		return TryGetViewDocumentIfEntityOnDocument(entityDatabase, out document)
			|| TryGetViewDocumentIfEntityOnCursor(cadEnvironment, entityDatabase, out document);
	}

	private bool TryGetViewDocumentIfEntityOnDocument(CadDatabaseCookie entityDatabase, out DwgViewDocumentReference document)
	{
		return _documentContainer.TryGetDocument(entityDatabase.Id, out document);
	}

	private bool TryGetViewDocumentIfEntityOnCursor(CadEnvironment cadEnvironment, CadDatabaseCookie entityDatabase, out DwgViewDocumentReference document)
	{
		var docManager = cadEnvironment.DocManager;
		var activeDocument = docManager.ActiveDocument();

		// There is no fallback without an active document, or when the entity's database is itself
		// open as a document. In those cases document is set to default.
		if (activeDocument is null || !IsEntityInMemory(docManager, entityDatabase))
		{
			document = default;
			return false;
		}

		return _documentContainer.TryGetDocument(activeDocument.Database.Id, out document);
	}

	private static bool IsEntityInMemory(DocManager docManager, CadDatabaseCookie entityDatabase)
	{
		// Returns true when the document manager has no document for the entity's database.
		return docManager.Document(entityDatabase) is null;
	}
}
