using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.Project;

namespace Eldeza.ProjectExplorer;

/// <summary>
/// This reactor is used to inform the client when the project is spawned from the project template directory.
/// To implement this reactor, we rely on project-opening events: NewProjectCreatedEventArgs and ProjectFileNotFoundEventArgs.
/// These events are raised whenever a project is opened or created, so we can use them to determine if the project is located within the project template directory.
/// </summary>
/// <remarks>
/// This reactor does not detect changes to the project template directory itself, such as the deletion or relocation of the directory in the file system.
/// If the project template directory is deleted, this reactor will not be aware of it, as it does not monitor the directory directly.
/// </remarks>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentTemplateProjectListReactor
    : IConcurrentEventSubscriber<IConcurrentProjectManager, NewProjectCreatedEventArgs,
        IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<object, ProjectFileNotFoundEventArgs,
            IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentProjectTemplateDirectoryProvider _projectTemplateDirectoryProvider;

    private readonly IConcurrentEventPublisher _eventPublisher;

    public ConcurrentTemplateProjectListReactor(
        IConcurrentProjectTemplateDirectoryProvider projectTemplateDirectoryProvider,
        IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(projectTemplateDirectoryProvider, nameof(projectTemplateDirectoryProvider));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));

        _projectTemplateDirectoryProvider = projectTemplateDirectoryProvider;
        _eventPublisher = eventPublisher;
    }

    public Task OnRaise(EventPack<NewProjectCreatedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        OnRaiseInternal(pack, eventArgs => eventArgs.ProjectLocation);

        return Task.CompletedTask;
    }

    public Task OnRaise(EventPack<ProjectFileNotFoundEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        OnRaiseInternal(pack, eventArgs => eventArgs.ProjectLocation);
        return Task.CompletedTask;
    }

    private void OnRaiseInternal<TEventArgs>(EventPack<TEventArgs> pack,
        Func<TEventArgs, IProjectLocation> projectLocationProvider) where TEventArgs : EventArgs
    {
        var projectTemplateDirectory = _projectTemplateDirectoryProvider.GetProjectTemplateDirectory();

        // With no template directory configured there is nothing to compare against, so no event
        // is raised.
        if (string.IsNullOrWhiteSpace(projectTemplateDirectory))
        {
            return;
        }

        // One update event per pack at most, however many of its projects lie inside the template
        // directory.
        if (pack.Any(message => IsProjectInTemplateDirectory(projectTemplateDirectory, projectLocationProvider(message.EventArgs))))
        {
            _eventPublisher.Publish(typeof(object), new ProjectTemplateDirectoryUpdatedEventArgs());
        }
    }

    /// <summary>
    /// Both paths are made absolute before the comparison, so relative or dotted forms of the same
    /// folder still match.
    /// </summary>
    private static bool IsProjectInTemplateDirectory(string projectTemplateDirectory, IProjectLocation projectLocation)
    {
        var minTemplateFullPath = Path.GetFullPath(projectTemplateDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        var currentProjectFullPath = Path.GetFullPath(projectLocation.Directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        // This is a case-insensitive test on whole folder names: a sibling such as Templates2 does
        // not count as inside Templates.
        return currentProjectFullPath.Equals(minTemplateFullPath, StringComparison.OrdinalIgnoreCase)
            || currentProjectFullPath.StartsWith(minTemplateFullPath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
    }
}
