/*
 * Receives database events from the Prisarix CAD interop layer and rebroadcasts each one to the
 * listeners currently returned by a listener holder, first turning the interop CadEnvironment into
 * the platform's own environment object. Every handler follows the same order: validate arguments,
 * return early when no listener is registered, create one platform environment, then call the
 * matching method on each listener in turn. Listeners receive the original database cookie and
 * event data unchanged. The class keeps no state beyond its two injected collaborators, so what it
 * does depends on what the holder returns at the moment of each event.
 */
using Eldeza.CadPlatform.Reactors.DatabaseReactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.DatabaseReactors;
using Prisarix.CadInterop.Reactors.ObjectReactors;
using Prisarix.Common.Guard;

namespace Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors;

/// <summary>
/// Registered per request within the project lifetime scope. It implements both the platform
/// ICadDatabaseReactor contract and the interop IDatabaseReactor, whose callbacks are the methods
/// below.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class CadDatabaseReactor : ICadDatabaseReactor, Prisarix.CadInterop.Reactors.DatabaseReactors.IDatabaseReactor
{
    /// <summary>
    /// Queried afresh on every event, so whichever listeners the holder returns at that moment are
    /// the ones notified.
    /// </summary>
    private readonly IConcurrentReactorListenerHolder<Eldeza.CadPlatform.Reactors.DatabaseReactors.IDatabaseReactor> _reactorListenerHolder;
    /// <summary>
    /// Turns the interop environment into the platform environment that listeners receive.
    /// </summary>
    private readonly IConcurrentCadEnvironmentFactory _cadEnvironmentFactory;

    /// <summary>
    /// Both dependencies are null-checked before being stored, so the handlers never test them
    /// again.
    /// </summary>
    public CadDatabaseReactor(IConcurrentReactorListenerHolder<Eldeza.CadPlatform.Reactors.DatabaseReactors.IDatabaseReactor> reactorListenerHolder, IConcurrentCadEnvironmentFactory cadEnvironmentFactory)
    {
        reactorListenerHolder.ThrowIfNull();
        cadEnvironmentFactory.ThrowIfNull();
        _reactorListenerHolder = reactorListenerHolder;
        _cadEnvironmentFactory = cadEnvironmentFactory;
    }

    public void ObjectAppended(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject)
    {
        // The guards run before the listener check, so invalid arguments throw even when nobody is
        // listening.
        cadEnvironment.ThrowIfNotInitialized();
        database.ThrowIfNull();
        dbObject.ThrowIfNull();

        // Skips building a platform environment when there is nobody to notify.
        if (_reactorListenerHolder.NoListeners())
        {
            return;
        }
        
        // One platform environment is created per event and shared by all listeners of that event,
        // not one per listener.
        var coreCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);
        var listeners = _reactorListenerHolder.GetListeners();
        // Listeners are called one after another with no exception handling, so a listener that
        // throws stops the remaining ones for that event and the exception propagates back to the
        // interop caller.
        foreach (var reactor in listeners)
        {
            reactor.ObjectAppended(coreCadEnvironment, database, dbObject);
        }
    }

    public void ObjectUnAppended(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject)
    {
        cadEnvironment.ThrowIfNotInitialized();
        database.ThrowIfNull();
        dbObject.ThrowIfNull();

        if (_reactorListenerHolder.NoListeners())
        {
            return;
        }
        
        var coreCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);
        var listeners = _reactorListenerHolder.GetListeners();
        foreach (var reactor in listeners)
        {
            reactor.ObjectUnAppended(coreCadEnvironment, database, dbObject);
        }
    }

    public void ObjectReAppended(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject)
    {
        cadEnvironment.ThrowIfNotInitialized();
        database.ThrowIfNull();
        dbObject.ThrowIfNull();

        if (_reactorListenerHolder.NoListeners())
        {
            return;
        }
        
        var coreCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);
        var listeners = _reactorListenerHolder.GetListeners();
        foreach (var reactor in listeners)
        {
            reactor.ObjectReAppended(coreCadEnvironment, database, dbObject);
        }
    }

    public void ObjectOpenedForModify(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject)
    {
        cadEnvironment.ThrowIfNotInitialized();
        database.ThrowIfNull();
        dbObject.ThrowIfNull();

        if (_reactorListenerHolder.NoListeners())
        {
            return;
        }
        
        var coreCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);
        var listeners = _reactorListenerHolder.GetListeners();
        foreach (var reactor in listeners)
        {
            reactor.ObjectOpenedForModify(coreCadEnvironment, database, dbObject);
        }
    }

    public void ObjectModified(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject)
    {
        cadEnvironment.ThrowIfNotInitialized();
        database.ThrowIfNull();
        dbObject.ThrowIfNull();

        if (_reactorListenerHolder.NoListeners())
        {
            return;
        }
        
        var coreCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);
        var listeners = _reactorListenerHolder.GetListeners();
        foreach (var reactor in listeners)
        {
            reactor.ObjectModified(coreCadEnvironment, database, dbObject);
        }
    }

    /// <summary>
    /// Same forwarding as the other handlers; the erased flag is passed through unchanged, so
    /// listeners receive both true and false values and must interpret them themselves.
    /// </summary>
    public void ObjectErased(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject, bool erased)
    {
        cadEnvironment.ThrowIfNotInitialized();
        database.ThrowIfNull();
        dbObject.ThrowIfNull();

        if (_reactorListenerHolder.NoListeners())
        {
            return;
        }
        
        var coreCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);
        var listeners = _reactorListenerHolder.GetListeners();
        foreach (var reactor in listeners)
        {
            reactor.ObjectErased(coreCadEnvironment, database, dbObject, erased);
        }
    }

    public void HeaderSysVarWillChange(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string name)
    {
        cadEnvironment.ThrowIfNotInitialized();
        database.ThrowIfNull();
        // Only null is rejected; an empty system variable name still reaches the listeners.
        name.ThrowIfNull();

        if (_reactorListenerHolder.NoListeners())
        {
            return;
        }
        
        var coreCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);
        var listeners = _reactorListenerHolder.GetListeners();
        foreach (var reactor in listeners)
        {
            reactor.HeaderSysVarWillChange(coreCadEnvironment, database, name);
        }
    }

    public void HeaderSysVarChanged(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string name)
    {
        cadEnvironment.ThrowIfNotInitialized();
        database.ThrowIfNull();
        name.ThrowIfNull();

        if (_reactorListenerHolder.NoListeners())
        {
            return;
        }
        
        var coreCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);
        var listeners = _reactorListenerHolder.GetListeners();
        foreach (var reactor in listeners)
        {
            reactor.HeaderSysVarChanged(coreCadEnvironment, database, name);
        }
    }

    /// <summary>
    /// appName and ids are null-checked but not inspected, so an empty ids array is forwarded and
    /// every listener receives the same array instance.
    /// </summary>
    public void ProxyResurrectionCompleted(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string appName, ObjectId[] ids)
    {
        cadEnvironment.ThrowIfNotInitialized();
        database.ThrowIfNull();
        appName.ThrowIfNull();
        ids.ThrowIfNull();

        if (_reactorListenerHolder.NoListeners())
        {
            return;
        }
        
        var coreCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);
        var listeners = _reactorListenerHolder.GetListeners();
        foreach (var reactor in listeners)
        {
            reactor.ProxyResurrectionCompleted(coreCadEnvironment, database, appName, ids);
        }
    }

    /// <summary>
    /// Carries only the database cookie, but goes through the same guard, early-return and fan-out
    /// steps as the other events.
    /// </summary>
    public void Goodbye(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database)
    {
        cadEnvironment.ThrowIfNotInitialized();
        database.ThrowIfNull();

        if (_reactorListenerHolder.NoListeners())
        {
            return;
        }
        
        var coreCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);
        var listeners = _reactorListenerHolder.GetListeners();
        foreach (var reactor in listeners)
        {
            reactor.Goodbye(coreCadEnvironment, database);
        }
    }
}
