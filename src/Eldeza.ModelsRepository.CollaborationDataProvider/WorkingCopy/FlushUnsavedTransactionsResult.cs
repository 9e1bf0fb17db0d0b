using System.Collections.Generic;
using Eldeza.Collaboration.VCS;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy;

/// <summary>
/// Транзакции рабочей копии, ещё не сохранённые в локальных изменениях, и число сохранённых, поверх которых они идут
/// </summary>
internal readonly record struct FlushUnsavedTransactionsResult(IReadOnlyList<TransactionId> UnsavedTransactions, int LowestTransactionsCount);
