/*
 * Closes the current project, if one is open, through the concurrent project manager. A failed
 * close is not shown in a modal dialog. It is reported as an error-level notification through the
 * concurrent event publisher, and no exception is thrown.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Eldeza.ProjectExplorer.ViewModels.Commands.CommandHandlers;
using Eldeza.Notification;

namespace Eldeza.Project.Commands;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
[LogCalls]
internal sealed class CloseProject : IProjectManagerCloseCommand
{
    private readonly IConcurrentProjectManager _projectManager;
    private readonly IConcurrentEventPublisher _eventPublisher;

    public CloseProject(IConcurrentProjectManager projectManager, IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(projectManager, nameof(projectManager));

        _projectManager = projectManager;
        _eventPublisher = eventPublisher;
    }

    public async Task ExecuteCommandAsync()
    {
        // With ConfigureAwait(false) the rest of this method may resume off the calling thread.
        // The failure path uses only the event publisher and touches no window.
        var result = await _projectManager.CloseIfOpenAsync().ConfigureAwait(false);
        if (!result.IsSuccess)
        {
            _eventPublisher.PublishNotification(result.GetErrorMessage(), NotificationLevel.Error);
        }
    }
}
