/*
 * Closes ConcurrentDataCache over ReferenceAndAttachedDocumentsRegisterTemplateEntries and adds
 * nothing but a constructor; the attribute ties its instances to lifetime scopes matching
 * IProjectLifetimeTag.
 */
using Prisarix.Common.Guard;
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache : ConcurrentDataCache<
    ReferenceAndAttachedDocumentsRegisterTemplateEntries>
{
    public ConcurrentReferenceAndAttachedDocumentsRegisterTemplatesDataCache(IConcurrentEventPublisher eventPublisher) 
        : base(eventPublisher) 
    {
        // Because base(eventPublisher) runs first, the base constructor receives the publisher
        // before this null check runs.
        ThrowIf.Argument.IsNull(eventPublisher);
    }
}
