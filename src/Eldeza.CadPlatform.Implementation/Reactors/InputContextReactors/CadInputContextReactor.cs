/*
 * Relays quiescent-state begin and end notifications from the interop layer to the platform's
 * registered input-context listeners. Each call first checks that the incoming interop environment
 * is initialized. It then converts that environment once through the factory and hands the same
 * converted object to each listener the holder returns, in the holder's order.
 */
using Eldeza.CadPlatform.Reactors.InputContextReactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using IInputContextReactor = Eldeza.CadPlatform.Reactors.InputContextReactors.IInputContextReactor;

namespace Eldeza.CadPlatform.Implementation.Reactors.InputContextReactors;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CadInputContextReactor : ICadInputContextReactor
{
    public CadInputContextReactor(
        IConcurrentReactorListenerHolder<IInputContextReactor> reactorListenerHolder,
        IConcurrentCadEnvironmentFactory cadEnvironmentFactory)
    {
        Guard.ThrowIf.Argument.IsNull(reactorListenerHolder);
        Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory);

        _reactorListenerHolder = reactorListenerHolder;
        _cadEnvironmentFactory = cadEnvironmentFactory;
    }

    readonly IConcurrentReactorListenerHolder<IInputContextReactor> _reactorListenerHolder;
    readonly IConcurrentCadEnvironmentFactory _cadEnvironmentFactory;

    public void BeginQuiescentState(Prisarix.CadInterop.CadEnvironment cadEnvironment)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

        CadEnvironment environment = _cadEnvironmentFactory.Create(cadEnvironment);

        // A listener that throws ends the loop, so later listeners miss this notification and the
        // exception reaches the caller. With no listeners, the call does nothing after the
        // conversion.
        foreach (IInputContextReactor listener in _reactorListenerHolder.GetListeners()) {
            listener.BeginQuiescentState(environment);
        }
    }

    public void EndQuiescentState(Prisarix.CadInterop.CadEnvironment cadEnvironment)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

        var environment = _cadEnvironmentFactory.Create(cadEnvironment);

        foreach (IInputContextReactor listener in _reactorListenerHolder.GetListeners()) {
            listener.EndQuiescentState(environment);
        }
    }
}
