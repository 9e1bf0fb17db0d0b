/*
 * Read-only view of a working copy, exposing its repository state, its counts of applied and
 * unapplied transactions, and whether undo or redo is available.
 */
#region Using directives

using Eldeza.Collaboration.Core.State;

#endregion

namespace Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy
{
    internal interface IReadOnlyRepositoryWorkingCopy
    {
        IRepositoryState RepositoryState { get; }

        int AppliedTransactionsCount { get; }
        
        int UnappliedTransactionsCount { get; }

        bool CanUndo { get; }

        bool CanRedo { get; }
    }
}
