/*
 * Forwards a host mouse-click notification to the registered mouse-click listeners. The listeners
 * come from a shared concurrent holder. When at least one is present, the raw interop environment
 * is wrapped once through the factory. That same wrapped environment is then passed to each
 * listener in turn.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Reactors.MouseClickReactor;
using Prisarix.Extensions;

namespace Eldeza.CadPlatform.Implementation.Reactors.MouseClickedReactor;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CadMouseClickReactor : ICadMouseClickReactor
{
    private readonly IConcurrentReactorListenerHolder<IMouseClickReactor> _reactorListenerHolder;
    private readonly IConcurrentCadEnvironmentFactory _cadEnvironmentFactory;

    public CadMouseClickReactor(
        IConcurrentReactorListenerHolder<IMouseClickReactor> reactorListenerHolder,
        IConcurrentCadEnvironmentFactory cadEnvironmentFactory)
    {
        Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory);
        Guard.ThrowIf.Argument.IsNull(reactorListenerHolder);

        _reactorListenerHolder = reactorListenerHolder;
        _cadEnvironmentFactory = cadEnvironmentFactory;
    }

    public void OnMouseClicked(Prisarix.CadInterop.CadEnvironment cadEnvironment)
    {
        // The raw environment is a struct, so a default instance is rejected before any listener
        // work.
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);

        // Returning early avoids building a wrapped environment when nobody listens.
        if (_reactorListenerHolder.GetListeners().IsEmpty())
        {
            return;
        }

        var environment = _cadEnvironmentFactory.Create(cadEnvironment);

        // The holder is queried again here, so the loop sees whatever listeners it returns at this
        // moment.
        foreach (var listener in _reactorListenerHolder.GetListeners())
        {
            // No exception handling: a throwing listener stops delivery to the listeners after it.
            listener.OnMouseClicked(environment);
        }
    }
}
