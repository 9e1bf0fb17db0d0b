/*
 * Resolves decorators for the jig wrapper per project lifetime scope by handing the aggregated
 * decorator and the decorator list to ConcurrentDecoratorResolver; the class itself adds only null
 * checks.
 */
using Eldeza.CadPlatform.Implementation.DecoratorRestorers;
using Eldeza.CadPlatform.Jiging;
using Eldeza.Container;

namespace Eldeza.CadPlatform.Implementation.Jiging
{
    [Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScopeAttribute(typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
    internal sealed class ConcurrentJigWrapperDecoratorResolver : ConcurrentDecoratorResolver<IJigWrapper>
    {
        public ConcurrentJigWrapperDecoratorResolver(IConcurrentAggregatedCadServiceDecorator<IJigWrapper> aggregatedDecorator, IReadOnlyList<IDecorator<IJigWrapper>> decorators)
            : base(aggregatedDecorator, decorators)
        {
            // These guards run only after the base constructor has already received both
            // arguments.
            Guard.ThrowIf.Argument.IsNull(decorators, nameof(decorators));
            Guard.ThrowIf.Argument.IsNull(aggregatedDecorator, nameof(aggregatedDecorator));
        }
    }
}
