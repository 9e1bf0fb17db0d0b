/*
 * Manages one associativity transform session at a time for a single view. The constructor builds
 * the repo object service once from the outer lifetime and view id, so every session opened later
 * shares it. OpenSession creates a child lifetime and asks the session factory for a session bound
 * to the id map, that shared service, the selected ids and the view. CloseSession resets the
 * session's fake objects and then disposes the child lifetime. GetSession is valid only between an
 * open and a close.
 */
using Eldeza.AssociativityObjects.Services;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class AssociativityCadObjectService : IAssociativityCadObjectService
{
    private readonly IConcurrentReadOnlyDwgViewDocumentObjectIdMap _dwgViewDocumentObjectIdMap;
    private readonly IAssociativityRepoObjectService _associativityRepoObjectService;
    private readonly ViewId _viewId;
    private readonly IFactory<IConcurrentReadOnlyDwgViewDocumentObjectIdMap, IAssociativityRepoObjectService,
            SelectedObjectIdsCollection, ViewId, IAssociativityTransformObjectResettableSession>
        _associativityObjectSessionFactory;

    private readonly ILifetime _lifetime;

    /// <summary>
    /// Null when no session is open. OpenSession requires null and CloseSession sets it back, which
    /// is what allows a new session afterwards.
    /// </summary>
    private IAssociativityTransformObjectResettableSession? _currentSession;
    /// <summary>
    /// Child of _lifetime, created per session and disposed on close, so objects the factory
    /// resolves for one session end with it while the shared repo service lives on.
    /// </summary>
    private INestedLifetime? _nestedLifetime;

    public AssociativityCadObjectService(
        IConcurrentReadOnlyDwgViewDocumentObjectIdMap dwgViewDocumentObjectIdMap,
        ViewId viewId,
        IFactory<
                ViewId,
                IAssociativityRepoObjectService>
            associativityRepoObjectServiceFactory,
        IFactory<
                IConcurrentReadOnlyDwgViewDocumentObjectIdMap,
                IAssociativityRepoObjectService,
                SelectedObjectIdsCollection,
                ViewId,
                IAssociativityTransformObjectResettableSession>
            associativityObjectSessionFactory,
        ILifetime lifetime)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDocumentObjectIdMap, nameof(dwgViewDocumentObjectIdMap));
        Guard.ThrowIf.Argument.IsNull(
            associativityRepoObjectServiceFactory,
            nameof(associativityRepoObjectServiceFactory));
        Guard.ThrowIf.Argument.IsNull(
            associativityObjectSessionFactory,
            nameof(associativityObjectSessionFactory));
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

        this._dwgViewDocumentObjectIdMap = dwgViewDocumentObjectIdMap;
        this._viewId = viewId;
        this._associativityRepoObjectService = associativityRepoObjectServiceFactory.Create(lifetime, viewId);
        this._associativityObjectSessionFactory = associativityObjectSessionFactory;
        this._lifetime = lifetime;
    }

    public void OpenSession(SelectedObjectIdsCollection selectionSetIds)
    {
        // Opening twice without closing throws here rather than replacing the current session and
        // its child lifetime.
        Guard.ThrowIf.Precondition.Failed(this._currentSession is null, "Session is already open");

        this._nestedLifetime = this._lifetime.CreateLifetime();

        this._currentSession = this._associativityObjectSessionFactory.Create(
            this._nestedLifetime,
            this._dwgViewDocumentObjectIdMap,
            this._associativityRepoObjectService,
            selectionSetIds,
            this._viewId);
    }

    public void OpenSessionIfNeed(SelectionSetObjectIdsProvider selectionSetObjectIdsProvider)
    {
        // Callers can call this on every use: the provider is asked for the selection only when no
        // session exists, so the first selection stays in force until CloseSession.
        if (this._currentSession is not null)
        {
            return;
        }

        SelectedObjectIdsCollection selectionSetIds = selectionSetObjectIdsProvider.Provide();
        this.OpenSession(selectionSetIds);
    }

    public IAssociativityTransformObjectSession GetSession()
    {
        Guard.ThrowIf.Field.IsNull(this._currentSession, nameof(this._currentSession));

        return this._currentSession;
    }

    public void CloseSession(OpenCadObjectService openService)
    {
        // Fake objects are reset before the lifetime is disposed, while the session's dependencies
        // are still alive. With no open session the method does nothing, as each step checks for
        // null.
        this._currentSession?.ResetFakeObjects(openService);
        this._currentSession = null;
        this._nestedLifetime?.Dispose();
        this._nestedLifetime = null;
    }
}
