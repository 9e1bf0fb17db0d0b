/*
 * Adds mutation to the read-only working copy view: applying single operations, committing or
 * rolling back uncommitted operations, and undoing or redoing transactions.
 */
#region Using directives

using System.Collections.Generic;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

#endregion

namespace Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy
{
    internal interface IRepositoryWorkingCopy : IReadOnlyRepositoryWorkingCopy
    {
        void ApplyOperation(Operation operation);

        /// <summary>
        /// Commit, undo and redo each report their effect as a read-only list of ChangeDescription
        /// values.
        /// </summary>
        IReadOnlyList<ChangeDescription> CommitTransaction(TransactionInfo transactionInfo);

        void RollbackUncommittedOperations();

        IReadOnlyList<ChangeDescription> UndoTransaction();

        IReadOnlyList<ChangeDescription> RedoTransaction();
    }
}
