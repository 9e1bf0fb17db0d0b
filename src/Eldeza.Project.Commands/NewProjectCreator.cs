/*
 * Creates a new project. If the configuration asks for it, a remote collaboration project is
 * created on the server first, and then the concurrent project manager's NewAsync runs. If the
 * remote call throws ServerApiException, the method returns a failed result carrying that
 * exception's ErrorDescription, and no local project is created. Other exceptions from either call
 * are not caught here.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.CollaborationClient;
using Eldeza.Collaboration.Server.Shared;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System.Threading;

namespace Eldeza.Project.Commands;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
[LogCalls]
internal sealed class NewProjectCreator : INewProjectCreator
{
    private readonly IConcurrentProjectManager _projectManager;
    private readonly ICollaborationProjectClient _collaborationProjectClient;

    public NewProjectCreator(
        IConcurrentProjectManager projectManager,
        ICollaborationProjectClient collaborationProjectClient)
    {
        Guard.ThrowIf.Argument.IsNull(projectManager, nameof(projectManager));
        Guard.ThrowIf.Argument.IsNull(collaborationProjectClient, nameof(collaborationProjectClient));

        _projectManager = projectManager;
        _collaborationProjectClient = collaborationProjectClient;
    }

    public async Task<ProjectManipulationResult> CreateProjectAsync(IProjectConfiguration projectConfiguration)
    {
        Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));

        var collaborationProjectConfiguration = projectConfiguration.CollaborationProjectConfiguration;
        // The property pattern is false both when there is no collaboration configuration and when
        // CreateNewRemoteProject is false. In both cases the server is skipped and only the local
        // project is created.
        if (collaborationProjectConfiguration is { CreateNewRemoteProject: true })
        {
            try
            {
                // CancellationToken.None means this request cannot be cancelled from here. The
                // server URL and remote project name come straight from the configuration.
                await _collaborationProjectClient.CreateProjectAsync(
                    collaborationProjectConfiguration.ServerUrl,
                    collaborationProjectConfiguration.RemoteProjectName,
                    CancellationToken.None).ConfigureAwait(false);
            }
            catch (ServerApiException exception)
            {
                return ProjectManipulationResult.Fail(exception.ErrorDescription);
            }
        }

        // This is reached only after a successful remote creation or when none was requested. The
        // manager's result is returned unchanged.
        return await _projectManager.NewAsync(projectConfiguration).ConfigureAwait(false);
    }
}
