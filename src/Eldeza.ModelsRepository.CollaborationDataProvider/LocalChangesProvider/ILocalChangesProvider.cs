using Eldeza.Collaboration.VCS;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.LocalChangesProvider
{
    /// <summary>
    /// The transactions made since the current commit and saved with the project.
    /// </summary>
    internal interface ILocalChangesProvider
    {
        /// <summary>
        /// Ids of the saved transactions, in order of application.
        /// </summary>
        ConstantList<TransactionId> LocalChanges { get; }
    }
}
