/*
 * Receives editor callbacks that carry the interop CadEnvironment and passes each one on to every
 * IEditorReactor listener in a shared concurrent holder. Each public method takes the same three
 * steps. It checks its arguments, wraps the raw environment once through the environment factory,
 * then calls the matching listener method on each listener in the order GetListeners yields them.
 * The class keeps no state beyond its two injected collaborators, so all listener bookkeeping
 * lives in the holder. ConcurrentEditorReactorRegister registers an ICadEditorReactor, the
 * interface implemented here, with the editor reactor registrator.
 */
using System;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Reactors.EditorReactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadPlatform.Implementation.Reactors.EditorReactors;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CadEditorReactor : ICadEditorReactor
{
    /// <summary>
    /// Queried anew on every callback rather than cached, so this class never keeps its own copy of
    /// the listener list.
    /// </summary>
    private readonly IConcurrentReactorListenerHolder<IEditorReactor> _reactorListenerHolder;
    /// <summary>
    /// Turns the interop CadEnvironment value into the platform-side environment object that
    /// listeners receive instead of the raw one.
    /// </summary>
    private readonly IConcurrentCadEnvironmentFactory _cadEnvironmentFactory;

    /// <summary>
    /// Both dependencies are required; a null for either fails construction before any field is
    /// assigned.
    /// </summary>
    public CadEditorReactor(IConcurrentReactorListenerHolder<Eldeza.CadPlatform.Reactors.EditorReactors.IEditorReactor> reactorListenerHolder, IConcurrentCadEnvironmentFactory cadEnvironmentFactory)
    {
        Guard.ThrowIf.Argument.IsNull(reactorListenerHolder, nameof(reactorListenerHolder));
        Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory, nameof(cadEnvironmentFactory));

        _reactorListenerHolder = reactorListenerHolder;
        _cadEnvironmentFactory = cadEnvironmentFactory;
    }

    public void CommandWillStart(Prisarix.CadInterop.CadEnvironment cadEnvironment, string interName)
    {
        // Validation runs before the factory call, so the factory and the listeners only receive
        // an environment that passed the IsInitialized check.
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        // Only null is checked for interName; whatever non-null text arrives is forwarded
        // unchanged to every listener.
        Guard.ThrowIf.Argument.IsNull(interName, nameof(interName));

        // One wrapper is created per callback, and that same object is handed to every listener in
        // this notification.
        var cadEnvironmentInterface = _cadEnvironmentFactory.Create(cadEnvironment);

        // Listeners run one after another on the calling thread. If one throws, the exception
        // leaves this method and the listeners after it are not called for this event.
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            listener.CommandWillStart(cadEnvironmentInterface, interName);
        }
    }

    /// <summary>
    /// CommandEnded, CommandCanceled and CommandFailed repeat the CommandWillStart steps exactly,
    /// differing only in the listener method they invoke.
    /// </summary>
    public void CommandEnded(Prisarix.CadInterop.CadEnvironment cadEnvironment, string interName)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(interName, nameof(interName));

        var cadEnvironmentInterface = _cadEnvironmentFactory.Create(cadEnvironment);
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            listener.CommandEnded(cadEnvironmentInterface, interName);
        }
    }

    public void CommandCanceled(Prisarix.CadInterop.CadEnvironment cadEnvironment, string interName)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(interName, nameof(interName));

        var cadEnvironmentInterface = _cadEnvironmentFactory.Create(cadEnvironment);
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            listener.CommandCanceled(cadEnvironmentInterface, interName);
        }
    }

    public void CommandFailed(Prisarix.CadInterop.CadEnvironment cadEnvironment, string interName)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(interName, nameof(interName));

        var cadEnvironmentInterface = _cadEnvironmentFactory.Create(cadEnvironment);
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            listener.CommandFailed(cadEnvironmentInterface, interName);
        }
    }

    /// <summary>
    /// Both filename and the database cookie are null-checked, so a listener's EndDwgOpen never
    /// receives null for either through this path.
    /// </summary>
    public void EndDwgOpen(Prisarix.CadInterop.CadEnvironment cadEnvironment, string filename, Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(filename, nameof(filename));
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));

        var cadEnvironmentInterface = _cadEnvironmentFactory.Create(cadEnvironment);
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            listener.EndDwgOpen(cadEnvironmentInterface, filename, database);
        }
    }

    /// <summary>
    /// Besides the environment, this callback and DatabaseConstructed carry only the database
    /// cookie, which is the one extra argument they check.
    /// </summary>
    public void DatabaseToBeDestroyed(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));

        var cadEnvironmentInterface = _cadEnvironmentFactory.Create(cadEnvironment);
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            listener.DatabaseToBeDestroyed(cadEnvironmentInterface, database);
        }
    }

    public void DatabaseConstructed(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));

        var cadEnvironmentInterface = _cadEnvironmentFactory.Create(cadEnvironment);
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            listener.DatabaseConstructed(cadEnvironmentInterface, database);
        }
    }

    /// <summary>
    /// actualName is rejected when null, while isAutoSave is a plain bool passed through untouched.
    /// </summary>
    public void SaveComplete(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database, String actualName, Boolean isAutoSave)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));
        Guard.ThrowIf.Argument.IsNull(actualName, nameof(actualName));

        var cadEnvironmentInterface = _cadEnvironmentFactory.Create(cadEnvironment);
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            listener.SaveComplete(cadEnvironmentInterface, database, actualName, isAutoSave);
        }
    }

    /// <summary>
    /// Only the environment is checked here; listeners receive nothing but the wrapped environment.
    /// </summary>
    public void BeginQuit(Prisarix.CadInterop.CadEnvironment cadEnvironment)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

        var cadEnvironmentInterface = _cadEnvironmentFactory.Create(cadEnvironment);
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            listener.BeginQuit(cadEnvironmentInterface);
        }
    }

    public void InitialDwgFileOpenComplete(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));

        var cadEnvironmentInterface = _cadEnvironmentFactory.Create(cadEnvironment);
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            listener.InitialDwgFileOpenComplete(cadEnvironmentInterface, database);
        }
    }

    public void BeginSave(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database, String intendedName, Boolean isAutoSave)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        // Unlike SaveComplete, intendedName is not null-checked here, so listeners may receive it
        // as null.
        Guard.ThrowIf.Argument.IsNull(database, nameof(database));

        var cadEnvironmentInterface = _cadEnvironmentFactory.Create(cadEnvironment);
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            listener.BeginSave(cadEnvironmentInterface, database, intendedName, isAutoSave);
        }
    }

    /// <summary>
    /// Both the target database and the id mapping are checked here; AbortDeepClone and
    /// EndDeepClone below take and check only the id mapping.
    /// </summary>
    public void BeginDeepClone(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie databaseTo, Prisarix.CadInterop.Objects.Primitives.DbIdMappingCookie idMapping)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(databaseTo, nameof(databaseTo));
        Guard.ThrowIf.Argument.IsNull(idMapping, nameof(idMapping));

        var cadEnvironmentInterface = _cadEnvironmentFactory.Create(cadEnvironment);
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            listener.BeginDeepClone(cadEnvironmentInterface, databaseTo, idMapping);
        }
    }

    public void AbortDeepClone(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Objects.Primitives.DbIdMappingCookie idMapping)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(idMapping, nameof(idMapping));

        var cadEnvironmentInterface = _cadEnvironmentFactory.Create(cadEnvironment);
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            listener.AbortDeepClone(cadEnvironmentInterface, idMapping);
        }
    }

    public void EndDeepClone(Prisarix.CadInterop.CadEnvironment cadEnvironment, Prisarix.CadInterop.Objects.Primitives.DbIdMappingCookie idMapping)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(idMapping, nameof(idMapping));

        var cadEnvironmentInterface = _cadEnvironmentFactory.Create(cadEnvironment);
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            listener.EndDeepClone(cadEnvironmentInterface, idMapping);
        }
    }
}
