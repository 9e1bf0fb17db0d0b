using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using System;

namespace Eldeza.ModelsRepository;

public static class ConcurrentRepositoryExtension
{
  /// <summary>
  /// Wraps the description in a TransactionInfo that always uses TransactionMode.Default; callers
  /// cannot pick another mode here.
  /// </summary>
  public static bool TryExecuteTransaction(this IConcurrentRepository concurrentRepository,
    Action<RepositoryWriteAccess> transaction,
    TransactionDescription description)
  {
    Guard.ThrowIf.Argument.IsNull(transaction, nameof(transaction));
    Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
    return concurrentRepository.TryExecuteTransaction(transaction, new TransactionInfo(description, TransactionMode.Default));
  }

  /// <summary>
  /// Same as TryExecuteTransaction but hands out a VCS write connection. The mode is likewise
  /// always Default.
  /// </summary>
  public static bool TryExecuteVCSWriteTransaction(this IConcurrentRepository concurrentRepository,
    Action<VCSWriteConnection> transaction,
    TransactionDescription description)
  {
    Guard.ThrowIf.Argument.IsNull(transaction, nameof(transaction));
    Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
    return concurrentRepository.TryExecuteVCSWriteTransaction(transaction, new TransactionInfo(description, TransactionMode.Default));
  }
}
