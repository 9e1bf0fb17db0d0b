/*
 * Acts as a decorator that drops all three kinds of event without forwarding them. While it is in
 * the stack, events reaching it never get to the layers below or their reactors; removing it
 * restores delivery.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher.SkipEvents;

[InstancePerRequest(typeof(IDataProviderLifetimeTag))]
internal sealed class RepositoryEventPublisherDecoratorSkippingEvents : IRepositoryEventPublisherDecoratorSkippingEvents
{
    public void PublishChanges(ReadOnlyList<ChangeDescription> changeDescriptions)
    {
    }

    public void PublishVCSChanged()
    {
    }

    public void PublishLocalChangesListChanged()
    {
    }
}
