/*
 * Keeps every event it is given instead of passing it on, then hands the whole batch to a given
 * nested layer at once. Change descriptions add up across calls. VCS and local-changes-list events
 * shrink to one flag each. Flushing and dropping both empty the buffer, so the decorator can go on
 * collecting.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher.CollectEvents;

/// <summary>
/// A new instance per request, so each CollectEvents call gets its own layer. Changes are kept in
/// the order they came and published as one list; VCS and local changes list events once each.
/// </summary>
[InstancePerRequest(typeof(IDataProviderLifetimeTag))]
internal sealed class RepositoryEventPublisherDecoratorCollectingEvents : IRepositoryEventPublisherDecoratorCollectingEvents
{
    private readonly List<ChangeDescription> _changeDescriptions = new List<ChangeDescription>();
    /// <summary>
    /// A flag, so many VCS events become one.
    /// </summary>
    private bool _vcsChanged;
    private bool _localChangesListChanged;

    public void PublishChanges(ReadOnlyList<ChangeDescription> changeDescriptions)
    {
        // An uninitialized list struct is rejected before anything is added.
        ThrowIf.Argument.IsStructNotInitialized(changeDescriptions.IsValid, nameof(changeDescriptions));
        foreach (ChangeDescription changeDescription in changeDescriptions)
        {
            _changeDescriptions.Add(changeDescription);
        }
    }

    public void PublishVCSChanged()
    {
        _vcsChanged = true;
    }

    public void PublishLocalChangesListChanged()
    {
        _localChangesListChanged = true;
    }

    public void PublishCollectedEvents(NestedRepositoryEventPublisher nestedPublisher)
    {
        // The buffer is copied and then cleared before anything is passed on. It is empty even if
        // a nested call throws, and events published back here meanwhile start a new batch.
        // Example: changes of 2 and 1 items plus three VCS calls give one list of 3 and one VCS
        // event.
        ChangeDescription[] changeDescriptions = _changeDescriptions.ToArray();
        bool vcsChanged = _vcsChanged;
        bool localChangesListChanged = _localChangesListChanged;
        DropCollectedEvents();

        // An empty batch is not passed on. The order out is changes, then VCS, then the local
        // changes list.
        if (changeDescriptions.Length > 0)
        {
            nestedPublisher.PublishChanges(changeDescriptions);
        }

        if (vcsChanged)
        {
            nestedPublisher.PublishVCSChanged();
        }

        if (localChangesListChanged)
        {
            nestedPublisher.PublishLocalChangesListChanged();
        }
    }

    public void DropCollectedEvents()
    {
        _changeDescriptions.Clear();
        _vcsChanged = false;
        _localChangesListChanged = false;
    }
}
