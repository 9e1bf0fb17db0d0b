/*
 * Closes ConcurrentDataCache over DocumentationSheetStampSources and adds nothing but a
 * constructor; the attribute ties its instances to lifetime scopes matching IProjectLifetimeTag.
 */
using Prisarix.Common.Guard;
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;


namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDocumentationSheetStampSourcesCache : ConcurrentDataCache<
    DocumentationSheetStampSources>
{
    public ConcurrentDocumentationSheetStampSourcesCache(IConcurrentEventPublisher eventPublisher) 
        : base(eventPublisher) 
    {
        // The base initializer has already run when this check executes, so base(eventPublisher)
        // receives a null publisher before this guard sees it.
        ThrowIf.Argument.IsNull(eventPublisher);
    }
}
