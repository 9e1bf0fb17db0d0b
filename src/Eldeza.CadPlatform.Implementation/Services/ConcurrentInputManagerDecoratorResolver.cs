using Eldeza.CadPlatform.Implementation.DecoratorRestorers;
using Eldeza.CadPlatform.Services;
using Eldeza.Container;

namespace Eldeza.CadPlatform.Implementation.Services;

/// <summary>
/// One instance per project scope: while the project is open, its input manager decorators are in
/// the shared aggregate, and they leave it when the project scope is disposed.
/// </summary>
[Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScopeAttribute(typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class ConcurrentInputManagerDecoratorResolver : ConcurrentDecoratorResolver<IInputManagerDelegate>
{
    public ConcurrentInputManagerDecoratorResolver(IConcurrentAggregatedCadServiceDecorator<IInputManagerDelegate> aggregatedDecorator, IReadOnlyList<IDecorator<IInputManagerDelegate>> decorators)
        : base(aggregatedDecorator, decorators)
    {
    }
}
