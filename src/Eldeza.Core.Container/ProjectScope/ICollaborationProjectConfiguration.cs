/*
 * Read-only view of collaboration settings: the remote-project creation flag, the server URL and
 * the project name.
 */
namespace Eldeza.Core.Container.ProjectScope
{
    public interface ICollaborationProjectConfiguration
    {
        bool CreateNewRemoteProject { get; }
        string ServerUrl { get; }
        string RemoteProjectName { get; }
    }
}
