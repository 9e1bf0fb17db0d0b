/*
 * Listens to database events for the project lifetime and asks for a redraw of the source view
 * whose drawing content changed. Appending, modifying and erasing an object all run through one
 * shared check. That check skips entities and maps the database id to a view id through the
 * document container. Only when that lookup succeeds does the scheduler receive a request. The
 * other callbacks do nothing, and the reactor keeps no state beyond its two injected services.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.DatabaseReactors;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewDocuments.Synchronization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

[CadReactor]
internal sealed class SourceViewCadContentChangedReactor :
    IDatabaseReactor<IProjectLifetimeTag>
{
    private readonly IConcurrentSourceViewClipRedrawScheduler _redrawScheduler;
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;

    public SourceViewCadContentChangedReactor(
        IConcurrentSourceViewClipRedrawScheduler redrawScheduler,
        IConcurrentReadOnlyDwgViewDocumentContainer documentContainer)
    {
        // Both services are checked here, so the event handlers can use the fields without further
        // null checks.
        Guard.ThrowIf.Argument.IsNull(redrawScheduler, nameof(redrawScheduler));
        Guard.ThrowIf.Argument.IsNull(documentContainer, nameof(documentContainer));
        _redrawScheduler = redrawScheduler;
        _documentContainer = documentContainer;
    }

    public void ObjectAppended(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database,
        ICadDbObjectReadOnly dbObject)
    {
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));
        Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
        RequestRedrawIfSourceViewContentChanged(database, dbObject);
    }

    /// <summary>
    /// Un-append, re-append and open-for-modify events produce no redraw request.
    /// </summary>
    public void ObjectUnAppended(
        CadEnvironment cadEnvironment,
        CadDatabaseReadonlyCookie database,
        ICadDbObjectReadOnly dbObject)
    {
    }

    public void ObjectReAppended(
        CadEnvironment cadEnvironment,
        CadDatabaseReadonlyCookie database,
        ICadDbObjectReadOnly dbObject)
    {
    }

    public void ObjectOpenedForModify(
        CadEnvironment cadEnvironment,
        CadDatabaseReadonlyCookie database,
        ICadDbObjectReadOnly dbObject)
    {
    }

    public void ObjectModified(
        CadEnvironment cadEnvironment,
        CadDatabaseReadonlyCookie database,
        ICadDbObjectReadOnly dbObject)
    {
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));
        Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
        RequestRedrawIfSourceViewContentChanged(database, dbObject);
    }

    /// <summary>
    /// The erased flag is not consulted, so an un-erase (erased false) leads to the same redraw
    /// request as an erase.
    /// </summary>
    public void ObjectErased(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database,
        ICadDbObjectReadOnly dbObject, bool erased)
    {
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));
        Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
        RequestRedrawIfSourceViewContentChanged(database, dbObject);
    }

    public void HeaderSysVarWillChange(
        CadEnvironment cadEnvironment,
        CadDatabaseReadonlyCookie database,
        string name)
    {
    }

    public void HeaderSysVarChanged(
        CadEnvironment cadEnvironment,
        CadDatabaseReadonlyCookie database,
        string name)
    {
    }

    public void ProxyResurrectionCompleted(
        CadEnvironment cadEnvironment,
        CadDatabaseReadonlyCookie database,
        string appName,
        ObjectId[] ids)
    {
    }

    public void Goodbye(
        CadEnvironment cadEnvironment,
        CadDatabaseReadonlyCookie database)
    {
    }

    private void RequestRedrawIfSourceViewContentChanged(CadDatabaseReadonlyCookie database,
        ICadDbObjectReadOnly dbObject)
    {
        // Entities return here, so only database objects that are not entities can lead to a
        // redraw request.
        if (dbObject is CadDbEntityBase)
        {
            return;
        }

        // A database that the container does not map to a view produces no request, so changes in
        // other drawings are ignored.
        if (_documentContainer.TryGetViewId(database.Id, out var viewId))
        {
            _redrawScheduler.RequestRedrawForSourceView(viewId);
        }
    }
}
