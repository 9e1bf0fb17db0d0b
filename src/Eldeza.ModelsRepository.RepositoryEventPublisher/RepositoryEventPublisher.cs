/*
 * Keeps a list of change reactors and delivers each published event to them one at a time, in the
 * order they were added. It implements the root publisher interface that the decorator stack
 * starts from, so decorators above it decide whether an event gets here; once here, it goes to
 * every registered reactor.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Guard;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class RepositoryEventPublisher :
    IRootRepositoryEventPublisherInternal,
    IRepositoryEventPublisherInternal,
    IRepositoryEventReactorController
{
    /// <summary>
    /// Duplicates are allowed: a reactor added twice is notified twice per event, and each
    /// RemoveReactor call takes out one copy, returning false once none is left.
    /// </summary>
    private readonly List<IDataProviderChangeReactor> _reactors = new List<IDataProviderChangeReactor>();

    public void AddReactor(IDataProviderChangeReactor reactor)
    {
        ThrowIf.Argument.IsNull(reactor, nameof(reactor));
        _reactors.Add(reactor);
    }

    public bool RemoveReactor(IDataProviderChangeReactor reactor)
    {
        ThrowIf.Argument.IsNull(reactor, nameof(reactor));
        return _reactors.Remove(reactor);
    }

    public void PublishChanges(ReadOnlyList<ChangeDescription> changeDescriptions)
    {
        ThrowIf.Argument.IsStructNotInitialized(changeDescriptions.IsValid, nameof(changeDescriptions));
        // A reactor that calls AddReactor or RemoveReactor from inside its callback changes the
        // list mid-enumeration, and List<T> then throws InvalidOperationException; an exception
        // from any reactor also stops delivery to the reactors after it.
        foreach (IDataProviderChangeReactor reactor in _reactors) {
            reactor.ModelStateChanged(changeDescriptions);
        }
    }

    public void PublishVCSChanged() {
        foreach (IDataProviderChangeReactor reactor in _reactors) {
            reactor.VCSChanged();
        }
    }

    public void PublishLocalChangesListChanged()
    {
        foreach (IDataProviderChangeReactor reactor in _reactors) {
            reactor.LocalChangesListChanged();
        }
    }

}
