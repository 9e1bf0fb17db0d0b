/*
 * Wires CAD databases and documents to the project's reactors as they attach and detach. On
 * database attach it registers the CadDatabaseReactor and a database-scoped subscription applier
 * with the environment's database reactor register, then asks each database-scoped manager to hook
 * the objects in that database. Database detach removes the same two instances and asks the same
 * managers to unhook. Document attach and detach do the equivalent for the document-scoped applier
 * and managers, working on the database behind the document. Detach removes exactly the instances
 * attach added, so the register is restored only when each attach is matched by a detach.
 */
using Eldeza.CadPlatform.Implementation.Reactors.ObjectReactors;
using Eldeza.CadPlatform.Reactors.DatabaseReactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors;

/// <summary>
/// One instance per matching project lifetime scope, so the same applier instances are added on
/// attach and removed on detach within a project.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectReactorSubscriptionApplier : IConcurrentDatabaseAttachReactor,
    IConcurrentDatabaseDetachReactor, IConcurrentDocumentAttachReactor, IConcurrentDocumentDetachReactor
{
    private readonly ICadDatabaseReactor _databaseReactor;
    /// <summary>
    /// Managers asked to hook and unhook object reactors on whole-database attach and detach.
    /// </summary>
    private readonly IReadOnlyList<IConcurrentDatabaseScopedDbObjectReactorManager> _databaseScopedReactorManagers;
    /// <summary>
    /// Managers asked to hook and unhook object reactors on document attach and detach.
    /// </summary>
    private readonly IReadOnlyList<IConcurrentDocumentScopedDbObjectReactorManager> _documentScopedReactorManagers;
    private readonly IObjectReactorSubscriptionApplier _databaseObjectReactorSubscriptionApplier;
    private readonly IObjectReactorSubscriptionApplier _documentObjectReactorSubscriptionApplier;

    public ConcurrentProjectReactorSubscriptionApplier(ICadDatabaseReactor databaseReactor, 
        IConcurrentCadEnvironmentFactory cadEnvironmentFactory,
        IReadOnlyList<IConcurrentDatabaseScopedDbObjectReactorManager> databaseScopedReactorManagers,
        IReadOnlyList<IConcurrentDocumentScopedDbObjectReactorManager> documentScopedReactorManagers)
    {
        databaseReactor.ThrowIfNull();
        cadEnvironmentFactory.ThrowIfNull();
        databaseScopedReactorManagers.ThrowIfNull();
        documentScopedReactorManagers.ThrowIfNull();
        
        _databaseReactor = databaseReactor;
        _databaseScopedReactorManagers = databaseScopedReactorManagers;
        _documentScopedReactorManagers = documentScopedReactorManagers;
        
        // The factory is not kept as a field; it is consumed here to build two appliers, each
        // bound to its own manager list so database and document subscriptions stay separate.
        _databaseObjectReactorSubscriptionApplier = new ObjectReactorSubscriptionApplier(cadEnvironmentFactory, databaseScopedReactorManagers);
        _documentObjectReactorSubscriptionApplier = new ObjectReactorSubscriptionApplier(cadEnvironmentFactory, documentScopedReactorManagers);
    }   

    public void DatabaseAttached(CadEnvironment cadEnvironment, CadDatabaseCookie database, DwgViewDocumentReference documentReference)
    {
        cadEnvironment.ThrowIfNotInitialized();
        database.ThrowIfNull();
        
        // Adds the event-forwarding reactor before the subscription applier and before the
        // per-object hookup; detach removes them in the same order.
        cadEnvironment.DatabaseReactorRegister.AddReactor(database, _databaseReactor);

        cadEnvironment.DatabaseReactorRegister.AddReactor(database, _databaseObjectReactorSubscriptionApplier);
        // Each database-scoped manager attaches its reactors to objects of this database; with an
        // empty manager list only the two register entries are made.
        foreach (var databaseScopedReactorManager in _databaseScopedReactorManagers.ToReadOnly())
        {
            databaseScopedReactorManager.AddReactorForObjectsInDatabase(cadEnvironment, database);
        }
    }
    
    public void DatabaseWillBeDetached(CadEnvironment cadEnvironment, CadDatabaseCookie database, ViewId viewId)
    {
        cadEnvironment.ThrowIfNotInitialized();
        database.ThrowIfNull();
        
        cadEnvironment.DatabaseReactorRegister.RemoveReactor(database, _databaseReactor);

        cadEnvironment.DatabaseReactorRegister.RemoveReactor(database, _databaseObjectReactorSubscriptionApplier);
        foreach (var databaseScopedReactorManager in _databaseScopedReactorManagers.ToReadOnly())
        {
            databaseScopedReactorManager.RemoveReactorForObjectsInDatabase(cadEnvironment, database);
        }
    }

    public void DocumentAttached(CadEnvironment cadEnvironment, CadDocumentCookie document, DwgViewDocumentReference documentReference)
    {
        cadEnvironment.ThrowIfNotInitialized();
        document.ThrowIfNull();
        
        // Attach receives a document cookie and takes its database, while detach receives a
        // database cookie directly, so registration is keyed by database in both cases.
        var database = document.Database;
        cadEnvironment.DatabaseReactorRegister.AddReactor(database, _documentObjectReactorSubscriptionApplier);

        foreach (var documentScopedReactorManager in _documentScopedReactorManagers.ToReadOnly())
        {
            documentScopedReactorManager.AddReactorForObjectsInDatabase(cadEnvironment, database);
        }
    }
    
    /// <summary>
    /// Removes only the document-scoped applier and lets each document-scoped manager drop its
    /// object reactors; the CadDatabaseReactor stays registered, since only the database attach and
    /// detach path adds and removes it.
    /// </summary>
    public void DocumentWillBeDetached(CadEnvironment cadEnvironment, CadDatabaseCookie database, ViewId viewId)
    {
        cadEnvironment.ThrowIfNotInitialized();
        database.ThrowIfNull();
        
        cadEnvironment.DatabaseReactorRegister.RemoveReactor(database, _documentObjectReactorSubscriptionApplier);
        foreach (var documentScopedReactorManager in _documentScopedReactorManagers.ToReadOnly())
        {
            documentScopedReactorManager.RemoveReactorForObjectsInDatabase(cadEnvironment, database);
        }
    }
}
