/*
 * Holds the broker's concurrent publish strategies, keyed by the marker interface type that each
 * provider declares. One instance is kept per application lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Scaffolding;

namespace Eldeza.EventBroker;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed partial class ConcurrentEventBroker : BaseDisposable, IConcurrentEventBroker, IConcurrentEventPublisher
{
    private readonly ConstantDictionary<Type, IConcurrentPublishStrategy> _publishStrategies;

    public ConcurrentEventBroker(IReadOnlyList<IConcurrentPublishStrategyProvider> publishStrategyProviders)
    {
        Guard.ThrowIf.Argument.IsNull(publishStrategyProviders);
        // Each provider adds one entry, mapping its MarkInterface to its Strategy. For example,
        // three providers give a dictionary with three keys.
        _publishStrategies = publishStrategyProviders.ToConstantDictionary(provider => provider.MarkInterface,
            provider => provider.Strategy);
    }
}
