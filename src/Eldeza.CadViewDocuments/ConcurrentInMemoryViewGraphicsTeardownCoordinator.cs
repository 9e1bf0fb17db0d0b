/*
 * Tears down view bindings when this instance is disposed. FreeManagedResources runs on the CAD
 * context: it first detaches every attached view document, then has the in-memory holder release
 * all databases it still holds.
 */
using System.Threading;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Scaffolding;

namespace Eldeza.CadViewDocuments;

/// <summary>
///     Concurrent in-memory view graphics teardown coordinator.
///     </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentInMemoryViewGraphicsTeardownCoordinator : BaseDisposable
{
    private readonly IConcurrentCadContextExecutor _contextExecutor;
    private readonly IConcurrentDwgDocumentsDetacher _documentsDetacher;
    private readonly IConcurrentInMemoryViewDatabaseReleaser _databaseReleaser;

    /// <summary>
    ///     Constructs concurrent in-memory view graphics teardown coordinator.
    /// </summary>
    public ConcurrentInMemoryViewGraphicsTeardownCoordinator(
        IConcurrentCadContextExecutor contextExecutor,
        IConcurrentDwgDocumentsDetacher documentsDetacher,
        IConcurrentInMemoryViewDatabaseReleaser databaseReleaser)
    {
        Guard.ThrowIf.Argument.IsNull(contextExecutor);
        Guard.ThrowIf.Argument.IsNull(documentsDetacher);
        Guard.ThrowIf.Argument.IsNull(databaseReleaser);
        
        _contextExecutor = contextExecutor;
        _documentsDetacher = documentsDetacher;
        _databaseReleaser = databaseReleaser;
    }

    protected override void FreeManagedResources()
    {
        _contextExecutor.Execute(cadEnvironment =>
        {
            // Documents are detached before held databases are released. If detaching throws,
            // ReleaseAllHeldDatabases is not reached.
            _documentsDetacher.DetachAllAttachedDocuments(cadEnvironment);
            _databaseReleaser.ReleaseAllHeldDatabases(cadEnvironment);
        }, CancellationToken.None);
    }
}
