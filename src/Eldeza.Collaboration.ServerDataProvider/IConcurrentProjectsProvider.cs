using System.Collections.Generic;
using Eldeza.Collaboration.VCS;

namespace Eldeza.Collaboration.ServerDataProvider
{
    /// <summary>
    ///     Поставляет совместные проекты, хранящиеся на сервере; потокобезопасен
    /// </summary>
    public interface IConcurrentProjectsProvider
    {
        /// <summary>
        ///     Ветки проекта
        /// </summary>
        /// <exception cref="ProjectNotFoundException">проекта нет на сервере</exception>
        IReadOnlyList<Branch> GetBranches(string project);

        /// <summary>
        ///     Коммиты проекта, в порядке их добавления
        /// </summary>
        /// <exception cref="ProjectNotFoundException">проекта нет на сервере</exception>
        IReadOnlyList<Commit> GetCommits(string project);

        /// <summary>
        ///     Транзакции проекта с заданными идентификаторами, в их порядке
        /// </summary>
        /// <exception cref="ProjectNotFoundException">проекта нет на сервере</exception>
        IReadOnlyList<Transaction> GetTransactions(string project, IEnumerable<TransactionId> transactionIds);

        /// <summary>
        ///     Размеры транзакций проекта с заданными идентификаторами, в байтах, в их порядке
        /// </summary>
        /// <exception cref="ProjectNotFoundException">проекта нет на сервере</exception>
        IReadOnlyList<long> GetTransactionSizes(string project, IEnumerable<TransactionId> transactionIds);

        /// <summary>
        ///     Добавляет ветки проекта (ветка с тем же идентификатором заменяется); проект создаётся, если его нет
        /// </summary>
        void AddBranches(string project, IEnumerable<Branch> branches);

        /// <summary>
        ///     Добавляет коммиты проекта, которых в нём ещё нет; проект создаётся, если его нет
        /// </summary>
        void AddCommits(string project, IEnumerable<Commit> commits);

        /// <summary>
        ///     Добавляет транзакции проекта, которых в нём ещё нет; проект создаётся, если его нет
        /// </summary>
        void AddTransactions(string project, IEnumerable<Transaction> transactions);
    }
}
