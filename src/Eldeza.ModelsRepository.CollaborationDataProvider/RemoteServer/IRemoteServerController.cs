using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.ProjectScope;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.RemoteServer
{
    /// <summary>
    /// Exchanges the project's branches, commits and transactions with its collaboration server.
    /// </summary>
    internal interface IRemoteServerController
    {
        /// <summary>
        /// Whether the project has a collaboration server.
        /// </summary>
        bool AttachedToServer { get; }

        ICollaborationProjectConfiguration GetCurrentConfiguration();

        void SetNewConfiguration(ICollaborationProjectConfiguration configuration);

        /// <summary>
        /// Ids of the commits the server is known to hold.
        /// </summary>
        ReadOnlySet<CommitId> GetServerCommitIds();

        Task PullAsync(CancellationToken cancellationToken);

        Task PushAllAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Pushes the commit and those it descends from.
        /// </summary>
        Task PushToCommitAsync(CommitId commitToPush, CancellationToken cancellationToken);
    }
}
