using System.Collections.Generic;
using Eldeza.Collaboration.VCS;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.TransactionsProvider
{
    /// <summary>
    /// Хранилище транзакций рабочей копии, в которое добавляются новые транзакции и из которого удаляются отменённые
    /// </summary>
    internal interface IEditableTransactionsProvider
    {
        /// <summary>
        /// Возвращает транзакцию по её идентификатору
        /// </summary>
        Transaction GetTransaction(TransactionId transactionId);

        /// <summary>
        /// Добавляет транзакцию
        /// </summary>
        void AddTransaction(Transaction transaction);

        /// <summary>
        /// Удаляет транзакции
        /// </summary>
        void RemoveTransactions(IReadOnlyCollection<TransactionId> transactionIds);
    }
}
