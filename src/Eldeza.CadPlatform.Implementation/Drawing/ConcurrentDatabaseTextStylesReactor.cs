/*
 * Keeps a per-database cache of text style ids in step with databases being attached to and
 * detached from a project. On attach, missing text styles are first added to the database, and
 * then their ids are read into the shared cache. Just before detach, the database's entry is
 * removed from the cache.
 */
using Eldeza.CadPlatform.Drawing;
using Eldeza.CadPlatform.Services;
using Eldeza.CadViewDocuments;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Implementation.Drawing;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDatabaseTextStylesReactor
    : IConcurrentDatabaseAttachReactor,
        IConcurrentDatabaseDetachReactor
{
    private readonly IConcurrentTextStyleCreator _textStyleCreator;
    private readonly IConcurrentTextStyleIdsCache _textStyleIdsCache;

    public ConcurrentDatabaseTextStylesReactor(
        IConcurrentTextStyleCreator textStyleCreator,
        IConcurrentTextStyleIdsCache textStyleIdsCache)
    {
        Guard.ThrowIf.Argument.IsNull(textStyleIdsCache);
        Guard.ThrowIf.Argument.IsNull(textStyleCreator);

        _textStyleCreator = textStyleCreator;
        _textStyleIdsCache = textStyleIdsCache;
    }

    public void DatabaseAttached(CadEnvironment cadEnvironment,
                                 CadDatabaseCookie database,
                                 DwgViewDocumentReference documentReference)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(database);

        // The document lock is taken only when the document manager finds a document for this
        // database; if Document returns null, the using statement does nothing. Undo recording is
        // turned off around the creation so the added styles are not recorded for undo.
        using (cadEnvironment.DocManager
                             .Document(database)
                             ?.LockIt())
        using (database.DisableUndoRecording())
        {
            _textStyleCreator.CreateTextStyles(cadEnvironment.OpenCadObjectService,
                                               database);
        }

        // Ids are read after the styles are created and after the lock and undo scopes have
        // closed, so the cached set includes any styles just added.
        _textStyleIdsCache.Set(database.Id,
                               DatabaseTextStyleIds.Read(cadEnvironment.OpenCadObjectService,
                                                         database));
    }

    public void DatabaseWillBeDetached(CadEnvironment cadEnvironment,
                                       CadDatabaseCookie database,
                                       ViewId viewId)
    {
        Guard.ThrowIf.Argument.IsNull(database);

        // Removing a database that was never cached does nothing, because the cache uses
        // TryRemove.
        _textStyleIdsCache.Remove(database.Id);
    }
}
