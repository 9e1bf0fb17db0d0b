using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Collaboration.VCS;

namespace Eldeza.CollaborationClient.Implementation
{
    /// <summary>
    ///     Клиент истории совместного проекта на сервере совместной работы: ветки, коммиты и транзакции проекта
    /// </summary>
    public interface ICollaborationVCSClient
    {
        /// <summary>
        ///     Адрес сервера, например http://127.0.0.1:5080
        /// </summary>
        string BaseUrl { get; set; }

        /// <summary>
        ///     Читает ветки проекта
        /// </summary>
        Task<IReadOnlyList<Branch>> GetBranchesAsync(string project, CancellationToken cancellationToken);

        /// <summary>
        ///     Читает коммиты проекта
        /// </summary>
        Task<IReadOnlyList<Commit>> GetCommitsAsync(string project, CancellationToken cancellationToken);

        /// <summary>
        ///     Читает транзакции проекта с заданными идентификаторами, в их порядке
        /// </summary>
        Task<IReadOnlyList<Transaction>> GetTransactionsAsync(string project, IEnumerable<TransactionId> transactionIds,
            CancellationToken cancellationToken);

        /// <summary>
        ///     Читает размеры транзакций проекта с заданными идентификаторами, в байтах, в их порядке
        /// </summary>
        Task<IReadOnlyList<long>> GetTransactionSizesAsync(string project, IEnumerable<TransactionId> transactionIds,
            CancellationToken cancellationToken);

        /// <summary>
        ///     Отправляет ветки проекта
        /// </summary>
        Task PostBranchesAsync(string project, IEnumerable<Branch> branches, CancellationToken cancellationToken);

        /// <summary>
        ///     Отправляет коммиты проекта
        /// </summary>
        Task PostCommitsAsync(string project, IEnumerable<Commit> commits, CancellationToken cancellationToken);

        /// <summary>
        ///     Отправляет транзакции проекта
        /// </summary>
        Task PostTransactionsAsync(string project, IEnumerable<Transaction> transactions, CancellationToken cancellationToken);
    }
}
