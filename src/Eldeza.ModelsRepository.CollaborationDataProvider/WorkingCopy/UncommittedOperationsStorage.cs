/*
 * Buffers operations that have been applied to a models repository but not yet committed.
 * AddOperation applies each operation immediately and keeps it, together with its result, only if
 * it had an effect, so the two lists stay index-aligned. Purge reverts the stored results newest
 * first and empties both lists. Commit wraps the operations and their revert info into a
 * Transaction, registers it with the transactions provider and empties the lists.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Core.State;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.Core.Result;
using Eldeza.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy
{
	internal sealed class UncommittedOperationsStorage
	{
		private readonly IModelsRepository _modelsRepository;
		private readonly IEditableTransactionsProvider _transactionsProvider;
		private readonly List<Operation> _operations = new List<Operation>();
		private readonly List<OperationResult> _operationResults = new List<OperationResult>();
		
		public UncommittedOperationsStorage(IModelsRepository modelsRepository, IEditableTransactionsProvider transactionsProvider)
		{
			Guard.ThrowIf.Argument.IsNull(transactionsProvider, nameof(transactionsProvider));
			Guard.ThrowIf.Argument.IsNull(modelsRepository, nameof(modelsRepository));
			
			_modelsRepository = modelsRepository;
			_transactionsProvider = transactionsProvider;
		}
		
		public bool HasOperations => _operations.Count > 0;

		public ChangeDescription AddOperation(Operation operation)
		{
			Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
			
			var result = _modelsRepository.ApplyOperation(operation);
			
			// An operation without effect is neither stored nor described, so it does not make
			// HasOperations true.
			if(!result.HasEffect)
				return null;
			
			_operations.Add(operation);
			_operationResults.Add(result);
			return result.GetChangeDescription();
		}
	
		public void Purge()
		{
			// Reverting from the last result backward means each revert runs against the state its
			// own operation produced.
			for(var i = _operationResults.Count - 1; i >= 0; i--)
				_operationResults[i].GetRevertInfo().OperationRevert.Revert();
			
			_operationResults.Clear();
			_operations.Clear();
		}

		public CommitResult Commit(TransactionDescription description)
		{
			// Each result's revert info is passed in the same order as the operations it belongs
			// to.
			var transaction = new Transaction(_operations, _operationResults.Select(result => result.GetRevertInfo()), description);
			_transactionsProvider.AddTransaction(transaction);
			
			var result = new CommitResult(transaction);
			
			// Both lists are emptied only after the provider has the transaction, which leaves
			// HasOperations false for the working copy's later checks.
			_operations.Clear();
			_operationResults.Clear();

			return result;
		}
	}
}
