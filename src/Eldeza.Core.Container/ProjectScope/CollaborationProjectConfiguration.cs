/*
 * Immutable settings for a project shared through a server: whether to create a new remote
 * project, the server URL and the remote project name.
 */
using Prisarix.Common.Guard;

namespace Eldeza.Core.Container.ProjectScope
{
    public sealed class CollaborationProjectConfiguration : ICollaborationProjectConfiguration
    {
        public CollaborationProjectConfiguration(bool newRemoteProject, string serverUrl, string remoteProjectName)
        {
            // Only null is rejected, so empty or whitespace strings pass, unlike the path checks
            // in ProjectConfiguration.
            ThrowIf.Argument.IsNull(remoteProjectName, nameof(remoteProjectName));
            ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));
            CreateNewRemoteProject = newRemoteProject;
            ServerUrl = serverUrl;
            RemoteProjectName = remoteProjectName;
        }

        public bool CreateNewRemoteProject { get; }
        public string ServerUrl { get; }
        public string RemoteProjectName { get; }
    }
}
