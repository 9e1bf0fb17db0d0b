/*
 * Keeps the stored list of last opened projects in step with project events. A lifetime change
 * adds the project's file path, while a failed open or a missing project file removes it. Each
 * handler reads the list from the user data manager, changes it for every message in the pack,
 * writes it back and then publishes one LastUsedProjectsUpdatedEventArgs for the whole pack. An
 * empty pack returns at once, so nothing is written or published.
 */
using System;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.Project;
using Eldeza.ProjectExplorer.UserData;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.ProjectExplorer;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentLastUsedProjectsReactor : IConcurrentEventSubscriber<IConcurrentProjectManager,
    ProjectLifetimeChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
    IConcurrentEventSubscriber<IConcurrentProjectManager, ProjectOpenFailedEventArgs, IStraightPublishStrategy,
        IUIThreadRaiseExecutorStrategy>,
    IConcurrentEventSubscriber<object, ProjectFileNotFoundEventArgs, IStraightPublishStrategy,
        IUIThreadRaiseExecutorStrategy>
{
    private readonly IConcurrentUserDataManager _userDataManager;
    private readonly IConcurrentEventPublisher _eventPublisher;

    public ConcurrentLastUsedProjectsReactor(IConcurrentUserDataManager userDataManager,
        IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));

        _userDataManager = userDataManager;
        _eventPublisher = eventPublisher;
    }

    /// <summary>
    /// Messages whose project location or full path is null are skipped. The list is still written
    /// back and the update event is still published.
    /// </summary>
    public Task OnRaise(EventPack<ProjectLifetimeChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        if (pack.IsEmpty()) return Task.CompletedTask;

        var lastUsedProjects = _userDataManager.GetLastOpenedProjects();

        foreach (var message in pack.ToReadOnly())
        {
            var projectFilePath = message.EventArgs.ProjectLocation?.FullPath;
            if (projectFilePath is not null)
            {
                lastUsedProjects.Add(projectFilePath);
            }
        }

        // The list is saved before the update event goes out, so listeners that reload it see the
        // new entries.
        _userDataManager.SetLastOpenedProjects(lastUsedProjects);
        _eventPublisher.Publish(typeof(object), new LastUsedProjectsUpdatedEventArgs());
        return Task.CompletedTask;
    }

    public Task OnRaise(EventPack<ProjectOpenFailedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        if (pack.IsEmpty()) return Task.CompletedTask;

        RemoveLastOpenedProjects(pack, eventArgs => eventArgs.ProjectLocation.FullPath);

        return Task.CompletedTask;
    }

    public Task OnRaise(EventPack<ProjectFileNotFoundEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        if (pack.IsEmpty()) return Task.CompletedTask;

        RemoveLastOpenedProjects(pack, eventArgs => eventArgs.ProjectLocation.FullPath);

        return Task.CompletedTask;
    }

    /// <summary>
    /// Both failure handlers share this method, and each caller supplies how to read the path from
    /// its own event type. For example, a pack with two failed opens removes both paths with a
    /// single save and a single publish.
    /// </summary>
    private void RemoveLastOpenedProjects<TEventArgs>(EventPack<TEventArgs> pack,
        Func<TEventArgs, string> projectFilePathProvider)
        where TEventArgs : EventArgs
    {
        var lastUsedProjects = _userDataManager.GetLastOpenedProjects();

        foreach (var message in pack.ToReadOnly())
        {
            var projectFilePath = projectFilePathProvider(message.EventArgs);
            lastUsedProjects.Remove(projectFilePath);
        }

        _userDataManager.SetLastOpenedProjects(lastUsedProjects);
        _eventPublisher.Publish(typeof(object), new LastUsedProjectsUpdatedEventArgs());
    }
}
