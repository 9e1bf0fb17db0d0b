/*
 * Keeps stamp source texts in a concurrent cache, one instance per project lifetime scope. It
 * requires a non-null event publisher, which it forwards to the base cache class.
 */
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.EventBroker;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentStampSourceTextsCache : ConcurrentDataCache<StampSourceTexts>
{
    public ConcurrentStampSourceTextsCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }
}
