/*
 * Builds the platform InputManager around a CAD interop InputManager. Each Create call runs the
 * stored delegate through the aggregated decorator again, so every returned manager gets its own
 * decorated delegate chain. The interop object is passed in unchanged.
 */
using Eldeza.CadPlatform.Implementation.DecoratorRestorers;
using Eldeza.CadPlatform.Services;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadPlatform.Implementation.Services;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class InputManagerFactory : IInputManagerFactory
{
    private readonly IInputManagerDelegate _inputManager;
    private readonly IConcurrentAggregatedCadServiceDecorator<IInputManagerDelegate> _aggregatedDecorator;

    public InputManagerFactory(IInputManagerDelegate inputManager,
        IConcurrentAggregatedCadServiceDecorator<IInputManagerDelegate> aggregatedDecorator)
    {
        Guard.ThrowIf.Argument.IsNull(inputManager);
        Guard.ThrowIf.Argument.IsNull(aggregatedDecorator);

        _inputManager = inputManager;
        _aggregatedDecorator = aggregatedDecorator;
    }
    
    public InputManager Create(Prisarix.CadInterop.Services.InputManager inputManager)
    {
        // The undecorated delegate stays in the field, so each decoration starts from the same
        // base delegate.
        IInputManagerDelegate aggregatedDecoratedInputManager = _aggregatedDecorator.Decorate(_inputManager);
        var value = new InputManager(inputManager, aggregatedDecoratedInputManager);
        return value;
    }
}
