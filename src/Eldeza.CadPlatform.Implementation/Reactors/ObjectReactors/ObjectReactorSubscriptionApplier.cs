/*
 * Acts as a database reactor. When an object is appended to a database, it wraps the raw
 * environment once and offers the object to every db-object reactor manager it was given. Each
 * manager's TryAddReactorForCreatedObject decides whether to attach a reactor. The other database
 * notifications have empty bodies, so only appends lead to any work here.
 */
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.DatabaseReactors;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadPlatform.Implementation.Reactors.ObjectReactors;

internal sealed class ObjectReactorSubscriptionApplier : IObjectReactorSubscriptionApplier, IDatabaseReactor
{
    private readonly IReadOnlyList<IConcurrentCadDbObjectReactorManager> _dbObjectReactorManagers;
    private readonly IConcurrentCadEnvironmentFactory _cadEnvironmentFactory;

    public ObjectReactorSubscriptionApplier(IConcurrentCadEnvironmentFactory cadEnvironmentFactory,
        IReadOnlyList<IConcurrentCadDbObjectReactorManager> dbObjectReactorManagers)
    {
        Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory);
        Guard.ThrowIf.Argument.IsNull(dbObjectReactorManagers);

        // The manager list is kept as given; its order is the order in which managers are offered
        // each new object.
        _dbObjectReactorManagers = dbObjectReactorManagers;
        _cadEnvironmentFactory = cadEnvironmentFactory;
    }

    public void ObjectAppended(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database,
        ICadDbObjectReadOnly dbObject)
    {
        // The database cookie and the object must be non-null, and the raw environment struct must
        // be initialized.
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(dbObject);

        // Built once per append and shared by all managers, even when the list is empty.
        var environment = _cadEnvironmentFactory.Create(cadEnvironment);

        // Iterates a read-only view of the manager list.
        foreach (var dbObjectReactorManager in _dbObjectReactorManagers.ToReadOnly())
        {
            // Nothing is caught here. A throwing manager stops the managers after it from seeing
            // this object.
            dbObjectReactorManager.TryAddReactorForCreatedObject(environment, database, dbObject);
        }
    }

    public void ObjectUnAppended(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database,
        ICadDbObjectReadOnly dbObject)
    {
    }

    public void ObjectReAppended(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database,
        ICadDbObjectReadOnly dbObject)
    {
    }

    public void ObjectOpenedForModify(Prisarix.CadInterop.CadEnvironment cadEnvironment,
        CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject)
    {
    }

    public void ObjectModified(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database,
        ICadDbObjectReadOnly dbObject)
    {
    }

    public void ObjectErased(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database,
        ICadDbObjectReadOnly dbObject, bool erased)
    {
    }

    public void HeaderSysVarWillChange(Prisarix.CadInterop.CadEnvironment cadEnvironment,
        CadDatabaseReadonlyCookie database, string name)
    {
    }

    public void HeaderSysVarChanged(Prisarix.CadInterop.CadEnvironment cadEnvironment,
        CadDatabaseReadonlyCookie database, string name)
    {
    }

    public void ProxyResurrectionCompleted(Prisarix.CadInterop.CadEnvironment cadEnvironment,
        CadDatabaseReadonlyCookie database, string appName, ObjectId[] ids)
    {
    }

    public void Goodbye(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database)
    {
    }
}
