using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Collaboration.VCS
{
  /// <summary>
  /// Коммит: транзакции, записанные в ветку поверх родительского коммита
  /// </summary>
  public sealed class Commit
  {
    /// <summary>
    /// Создаёт коммит
    /// </summary>
    /// <param name="id">
    /// Идентификатор коммита
    /// </param>
    /// <param name="parentId">
    /// Идентификатор родительского коммита
    /// </param>
    /// <param name="branchId">
    /// Идентификатор ветки коммита
    /// </param>
    /// <param name="transactionsIds">
    /// Идентификаторы транзакций коммита, в порядке их применения
    /// </param>
    /// <param name="message">
    /// Сообщение коммита
    /// </param>
    /// <param name="secondParentId">
    /// Идентификатор второго родителя (коммита слияния), может отсутствовать
    /// </param>
    public Commit(CommitId id, CommitId parentId, BranchId branchId, IEnumerable<TransactionId> transactionsIds, string message,
                  CommitId? secondParentId)
    {
      Guard.ThrowIf.Argument.IsNull(id, nameof(id));
      Guard.ThrowIf.Argument.IsNull(parentId, nameof(parentId));
      Guard.ThrowIf.Argument.IsNull(branchId, nameof(branchId));
      Guard.ThrowIf.Argument.IsNull(transactionsIds, nameof(transactionsIds));
      Guard.ThrowIf.Argument.IsNull(message, nameof(message));

      Id = id;
      ParentId = parentId;
      BranchId = branchId;
      TransactionsIds = transactionsIds.ToList();
      Message = message;
      SecondParentId = secondParentId;
    }

    /// <summary>
    /// Идентификатор коммита
    /// </summary>
    public CommitId Id { get; }

    /// <summary>
    /// Идентификатор родительского коммита
    /// </summary>
    public CommitId ParentId { get; }

    /// <summary>
    /// Идентификатор второго родителя (коммита слияния), может отсутствовать
    /// </summary>
    public CommitId? SecondParentId { get; }

    /// <summary>
    /// Идентификатор ветки коммита
    /// </summary>
    public BranchId BranchId { get; }

    /// <summary>
    /// Идентификаторы транзакций коммита, в порядке их применения
    /// </summary>
    public IReadOnlyList<TransactionId> TransactionsIds { get; }

    /// <summary>
    /// Сообщение коммита
    /// </summary>
    public string Message { get; }
  }
}
