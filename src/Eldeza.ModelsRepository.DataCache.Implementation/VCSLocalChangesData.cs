/*
 * An immutable snapshot of uncommitted transactions plus redo and undo availability, as pushed by
 * the local-changes controller. The transaction list must be an initialized constant list.
 */
using Eldeza.Collaboration.VCS;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

internal sealed class VCSLocalChangesData : IVCSLocalChangesData
{
    /// <summary>
    /// The parameter order is redo before undo, and the local-changes controller passes CanRedo
    /// then CanUndo to match.
    /// </summary>
    public VCSLocalChangesData(ConstantList<Transaction> transactions, bool canRedo, bool canUndo)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(transactions.IsValid);
        UncommittedTransactions = transactions;
        CanRedo = canRedo;
        CanUndo = canUndo;
    }

    public ConstantList<Transaction> UncommittedTransactions { get; }
    public bool CanRedo { get; }
    public bool CanUndo { get; }
}
