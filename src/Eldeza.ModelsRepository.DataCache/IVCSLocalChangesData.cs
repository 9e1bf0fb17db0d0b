/*
 * Local version-control state: transactions that are not yet committed, and whether undo or redo
 * is currently available.
 */
using Eldeza.Collaboration.VCS;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using System.Collections.Immutable;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Данные элемента управления
/// </summary>
public interface IVCSLocalChangesData
{
    /// <summary>
    /// Transactions recorded locally and not yet part of a commit.
    /// </summary>
    ConstantList<Transaction> UncommittedTransactions { get; }

    bool CanRedo { get; }

    bool CanUndo { get; }
}
