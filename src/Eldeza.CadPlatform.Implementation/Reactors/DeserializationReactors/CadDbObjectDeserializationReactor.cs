/*
 * Forwards deserialization notifications from the interop layer to the platform's deserialization
 * listeners. There are two ObjectDeserialized overloads, one for CadDbObjectBase and one for
 * CadDbEntityBase. The compiler picks one by the static argument type, and each forwards to the
 * listener overload with the same parameter type. Both follow the validate, skip-if-no-listeners,
 * create-environment, notify-each-listener sequence with no exception handling, so a throwing
 * listener stops the rest.
 */
using Eldeza.CadPlatform.Reactors.DeserializationReactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Reactors.ObjectReactors;
using Prisarix.Common.Guard;

namespace Eldeza.CadPlatform.Implementation.Reactors.DeserializationReactors;

/// <summary>
/// Registered per request in the application lifetime scope, implementing both the platform and the
/// interop deserialization reactor contracts.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CadDbObjectDeserializationReactor : ICadDbObjectDeserializationReactor, Prisarix.CadInterop.Reactors.ObjectReactors.IDbObjectDeserializationReactor
{
    private readonly IConcurrentReactorListenerHolder<Eldeza.CadPlatform.Reactors.DeserializationReactors.IDbObjectDeserializationReactor> _reactorListenerHolder;
    private readonly IConcurrentCadEnvironmentFactory _cadEnvironmentFactory;

    public CadDbObjectDeserializationReactor(IConcurrentReactorListenerHolder<Eldeza.CadPlatform.Reactors.DeserializationReactors.IDbObjectDeserializationReactor> reactorListenerHolder, IConcurrentCadEnvironmentFactory cadEnvironmentFactory)
    {
        reactorListenerHolder.ThrowIfNull();
        cadEnvironmentFactory.ThrowIfNull();
        _reactorListenerHolder = reactorListenerHolder;
        _cadEnvironmentFactory = cadEnvironmentFactory;
    }
    
    public void ObjectDeserialized(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDbObjectBase cadDbObjectBase)
    {
        cadEnvironment.ThrowIfNotInitialized();
        cadDbObjectBase.ThrowIfNull();

        // No platform environment is built when no listener is registered.
        if (_reactorListenerHolder.NoListeners())
        {
            return;
        }

        var coreCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);
        var listeners = _reactorListenerHolder.GetListeners();
        foreach (var reactor in listeners)
        {
            reactor.ObjectDeserialized(coreCadEnvironment, cadDbObjectBase);
        }
    }

    /// <summary>
    /// Entity overload; listeners see the entity through their own entity-typed overload, not the
    /// object one.
    /// </summary>
    public void ObjectDeserialized(Prisarix.CadInterop.CadEnvironment cadEnvironment, CadDbEntityBase cadDbEntityBase)
    {
        cadEnvironment.ThrowIfNotInitialized();
        cadDbEntityBase.ThrowIfNull();

        if (_reactorListenerHolder.NoListeners())
        {
            return;
        }
        
        var coreCadEnvironment = _cadEnvironmentFactory.Create(cadEnvironment);
        var listeners = _reactorListenerHolder.GetListeners();
        foreach (var reactor in listeners)
        {
            reactor.ObjectDeserialized(coreCadEnvironment, cadDbEntityBase);
        }
    }
}
