/*
 * Turns each batch of model change descriptions into a single RepositoryChangesEventArgs event on
 * the concurrent publisher. The event carries the changed object type and the event arguments of
 * every description, in the order they arrive. The version-control and local-changes notifications
 * are accepted and ignored.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.Events;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Implementation.Events;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
[NeedDiagnosticLogging(DeepParameterInspection = true)]
internal sealed class ConcurrentDescriptionsPublisher : IConcurrentModelChangeDescriptionListener
{
    private readonly IConcurrentEventPublisher _eventPublisher;

    public ConcurrentDescriptionsPublisher(IConcurrentEventPublisher eventPublisher)
    {
        _eventPublisher = eventPublisher;
    }

    public void OnModelChanged(
        ReadOnlyList<
            ModelChangeDescription>
            changeDescriptions)
    {
        var argumentsTuples = new List<(Type changedType, EventArgs args)>();
        foreach (var modelChangeDescription in changeDescriptions)
        {
            argumentsTuples.Add((modelChangeDescription.ChangedObjectType,
                modelChangeDescription.EventArgs));
        }

        // An empty batch publishes nothing, so listeners never receive a change event with no
        // entries.
        if (argumentsTuples.Count == 0)
        {
            return;
        }

        // The publisher's own type is passed as the event source.
        _eventPublisher.Publish(typeof(ConcurrentDescriptionsPublisher),
            new RepositoryChangesEventArgs(
                argumentsTuples));
    }

    public void OnVCSChanged()
    {
    }

    public void OnLocalChangesListChanged() { }
}
