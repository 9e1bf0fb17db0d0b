using Eldeza.Collaboration.VCS;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.LocalChangesProvider
{
    /// <summary>
    /// The saved local changes, which the working copy updates and clears.
    /// </summary>
    internal interface IEditableLocalChangesProvider : ILocalChangesProvider
    {
        /// <summary>
        /// Keeps the first <paramref name="keptCount"/> saved transactions and adds the given ones after them; tells
        /// whether the list changed.
        /// </summary>
        bool TryUpdateChanges(int keptCount, IReadOnlyList<TransactionId> addedTransactionIds);

        /// <summary>
        /// Empties the list; tells whether it held anything.
        /// </summary>
        bool TryClearChanges();
    }
}
