/*
 * Closes ConcurrentDataCache over DocumentationSetData with only a constructor added; the
 * attribute ties its instances to lifetime scopes matching IProjectLifetimeTag.
 */
using Prisarix.Common.Guard;
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;


namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDocumentationSetDataCache : ConcurrentDataCache<
    DocumentationSetData>
{
    public ConcurrentDocumentationSetDataCache(IConcurrentEventPublisher eventPublisher) 
        : base(eventPublisher) 
    {
        // Runs after base(eventPublisher), so the base constructor gets the argument before this
        // null check does.
        ThrowIf.Argument.IsNull(eventPublisher);
    }
}
