/*
 * Keeps an undo/redo history of transactions applied to a models repository. The constructor
 * fetches the given transactions from the provider, applies each one and pushes it onto the
 * applied stack. New operations go through UncommittedOperationsStorage, which applies them at
 * once. CommitTransaction then turns them into a transaction on top of that stack and drops the
 * redo stack. Undo and redo move transactions between the two stacks, and a bound counts how many
 * of the oldest applied transactions have already been flushed. Undo, redo, eject and flush all
 * throw while uncommitted operations exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Core.State;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy
{
	internal sealed class RepositoryWorkingCopy : IRepositoryWorkingCopy, IReadOnlyRepositoryWorkingCopy
	{
		private readonly UncommittedOperationsStorage _uncommittedOperationsStorage;
		private readonly IModelsRepository _modelsRepository;
		/// <summary>
		/// The top of the stack is the most recently applied transaction; enumerating a Stack
		/// yields newest first, which the Reverse calls below turn back into oldest first.
		/// </summary>
		private readonly Stack<Transaction> _appliedTransactions = new Stack<Transaction>();
		/// <summary>
		/// Holds undone transactions available for redo; any commit that had operations clears it,
		/// so a new change discards the redo branch.
		/// </summary>
		private readonly Stack<Transaction> _unappliedTransactions = new Stack<Transaction>();
		/// <summary>
		/// Collects descriptions since the last commit or rollback; CommitTransaction returns them
		/// and then empties the list.
		/// </summary>
		private readonly List<ChangeDescription> _operationDescriptions = new List<ChangeDescription>();
		/// <summary>
		/// Counts the oldest applied transactions that are already flushed;
		/// FlushUnsavedTransactions reports the ones above it. Only undo can lower it, and only the
		/// constructor and a flush raise it.
		/// </summary>
		private int _lowestAppliedTransactionsBound;
		
		public RepositoryWorkingCopy(IEditableTransactionsProvider transactionsProvider, IModelsRepository modelsRepository,
									ReadOnlyList<TransactionId> transactions)
		{
			Guard.ThrowIf.Argument.IsNull(transactionsProvider, nameof(transactionsProvider));
			Guard.ThrowIf.Argument.IsNull(modelsRepository, nameof(modelsRepository));
			Guard.ThrowIf.Argument.IsStructNotInitialized(transactions.IsValid, nameof(transactions));
			
			_modelsRepository = modelsRepository;
			_uncommittedOperationsStorage = new UncommittedOperationsStorage(modelsRepository, transactionsProvider);
			
			foreach(var t in transactions.Select(transactionsProvider.GetTransaction))
			{
				t.Apply(_modelsRepository);
				_appliedTransactions.Push(t);
			}
			
			// The initial transactions count as already flushed, so a flush right after
			// construction returns no ids.
			_lowestAppliedTransactionsBound = _appliedTransactions.Count;
		}
		
		public int AppliedTransactionsCount => _appliedTransactions.Count;
		
		public int UnappliedTransactionsCount => _unappliedTransactions.Count;
		
		public bool CanUndo => _appliedTransactions.Count > 0;
		
		public bool CanRedo => _unappliedTransactions.Count > 0;
		
		public IRepositoryState RepositoryState => _modelsRepository.RepositoryState;
			
		public void ApplyOperation(Operation operation)
		{
			Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
			
			var changeDescription = _uncommittedOperationsStorage.AddOperation(operation);
			
			// A null description means the operation had no effect and was not stored.
			if(changeDescription != null)
				_operationDescriptions.Add(changeDescription);
		}

		public void AddChangeDescription(ChangeDescription changeDescription)
		{
			Guard.ThrowIf.Argument.IsNull(changeDescription, nameof(changeDescription));
			_operationDescriptions.Add(changeDescription);
		}

		public IReadOnlyList<ChangeDescription> CommitTransaction(TransactionInfo transactionInfo)
		{
			// With no pending operations no transaction is created, but descriptions added through
			// AddChangeDescription are still returned and cleared.
			if(_uncommittedOperationsStorage.HasOperations)
			{
				var commitResult = _uncommittedOperationsStorage.Commit(transactionInfo.Description);

				switch(transactionInfo.Mode)
				{
					case TransactionMode.Default:
						break;
					case TransactionMode.Overwrite:
						// This runs before the push, so the overwrite check compares the new
						// transaction with the previous top of the stack.
						TryOverwriteLastTransaction(commitResult.Transaction);
						break;
					default: throw new ArgumentOutOfRangeException(nameof(transactionInfo.Mode), transactionInfo.Mode, null);
				}
				
				// This also drops the transaction that an overwrite has just moved onto the redo
				// stack through InternalUndo.
				_unappliedTransactions.Clear();
				_appliedTransactions.Push(commitResult.Transaction);
			}

			// The copy is taken before Clear so that the returned list is not emptied along with
			// the field.
			var result = _operationDescriptions.ToList();
			_operationDescriptions.Clear();
			return result;
		}

		public void RollbackUncommittedOperations() 
		{
			_uncommittedOperationsStorage.Purge();
			_operationDescriptions.Clear();
		}

		public IReadOnlyList<ChangeDescription> UndoTransaction()
		{
			return InternalUndo();
		}

		public IReadOnlyList<ChangeDescription> RedoTransaction()
		{
			ThrowIfTransactionActive();
			
			if(!CanRedo)
				throw new InvalidOperationException("No available operations for redo");

			var transaction = _unappliedTransactions.Pop();
			_appliedTransactions.Push(transaction);
			return transaction.Apply(_modelsRepository);
		}
		
		/// <summary>
		/// Returns the applied transactions oldest first and forgets both stacks without unapplying
		/// anything from the repository.
		/// </summary>
		public IReadOnlyList<Transaction> EjectAllTransactions()
		{
			ThrowIfTransactionActive();
			
			var result = GetAppliedTransactions();
			_appliedTransactions.Clear();
			_unappliedTransactions.Clear();
			_lowestAppliedTransactionsBound = 0;
			return result;
		}

		public FlushUnsavedTransactionsResult FlushUnsavedTransactions()
		{
			ThrowIfTransactionActive();
			
			// Example: five applied with a bound of 3 gives getCount 2; the stack enumerates
			// newest first, so Take picks the 5th and 4th, and Reverse yields their ids in the
			// order 4th, 5th.
			var getCount = _appliedTransactions.Count - _lowestAppliedTransactionsBound;
			var flushedTransactionsIds = _appliedTransactions
				.Select(t => t.Id)
				.Take(getCount)
				.Reverse();
			
			// The result carries the bound from before the flush, that is, how many older
			// transactions precede the reported ids.
			var result = new FlushUnsavedTransactionsResult(flushedTransactionsIds.ToList(), _lowestAppliedTransactionsBound);
			_lowestAppliedTransactionsBound = _appliedTransactions.Count;
			return result;
		}

		public IReadOnlyList<Transaction> GetAppliedTransactions() => _appliedTransactions.Reverse().ToList();
		
		private void ThrowIfTransactionActive()
		{
			if(_uncommittedOperationsStorage.HasOperations)
				throw new InvalidOperationException("Uncommitted operations storage has operations");
		}

		private IReadOnlyList<ChangeDescription> InternalUndo()
		{
			ThrowIfTransactionActive();
			
			if(!CanUndo)
				throw new InvalidOperationException("No available operations for undo");

			var transaction = _appliedTransactions.Pop();
			// Keeps the bound no higher than the stack: with a bound of 3 and two transactions
			// left after the pop it becomes 2, so the next flush reports from there.
			_lowestAppliedTransactionsBound = Math.Min(_lowestAppliedTransactionsBound, _appliedTransactions.Count);
			_unappliedTransactions.Push(transaction);
			return transaction.Unapply();
		}

		private void TryOverwriteLastTransaction(Transaction newTransaction)
		{
			// With an empty history there is nothing to replace, and the new transaction is simply
			// pushed as an addition.
			if(_appliedTransactions.IsEmpty())
				return;
			
			var lastTransaction = _appliedTransactions.Peek();
			Guard.ThrowIf.Variable.IsNull(lastTransaction, nameof(lastTransaction));
			
			// Операции транзакции обратимые, попробуем восстановить к ней состояние
			if(!CanBeOverwritten(newTransaction, lastTransaction))
				return;

			// The order matters. The new transaction is unapplied first so the repository is back
			// in the state right after the last transaction. That one is then undone, and the new
			// one is reapplied over the older state, so it takes the last one's place.
			// InternalUndo's active check passes because Commit has already emptied the storage.
			newTransaction.Unapply();
			InternalUndo();
			newTransaction.Apply(_modelsRepository);
		}

		private static bool CanBeOverwritten(Transaction newTransaction, Transaction lastTransaction)
		{
			// OverlappedOperationComparer decides equality, and each set collapses duplicates
			// under it. Equal counts plus containment therefore mean both transactions hold
			// matching operations regardless of order.
			HashSet<Operation> newOperations = new(newTransaction.Operations, new OverlappedOperationComparer());
			HashSet<Operation> lastOperations = new(lastTransaction.Operations, new OverlappedOperationComparer());
			return newOperations.Count == lastOperations.Count && newOperations.All(operation => lastOperations.Contains(operation));
		}
	}
}
