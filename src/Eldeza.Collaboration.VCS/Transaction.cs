using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Core.Result;
using Eldeza.Collaboration.Core.State;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Eldeza.Collaboration.VCS
{
  /// <summary>
  /// Транзакция: операции, применяемые к репозиторию и отменяемые вместе
  /// </summary>
  public sealed class Transaction
  {
    private IReadOnlyList<OperationRevertInfo> _revertInfos;

    /// <summary>
    /// Создаёт транзакцию, ещё не применённую к репозиторию
    /// </summary>
    /// <param name="operations">
    /// Операции транзакции, в порядке их применения
    /// </param>
    /// <param name="id">
    /// Идентификатор транзакции
    /// </param>
    /// <param name="description">
    /// Описание транзакции
    /// </param>
    public Transaction(IEnumerable<Operation> operations, TransactionId id, TransactionDescription description)
    {
      Guard.ThrowIf.Argument.IsNull(operations, nameof(operations));
      Guard.ThrowIf.Argument.IsNull(id, nameof(id));

      Operations = operations.ToList();
      Id = id;
      Description = description;
      _revertInfos = Array.Empty<OperationRevertInfo>();
    }

    /// <summary>
    /// Создаёт новую транзакцию из уже применённых к репозиторию операций
    /// </summary>
    /// <param name="operations">
    /// Применённые операции, в порядке их применения
    /// </param>
    /// <param name="revertInfos">
    /// Сведения об отмене каждой из применённых операций
    /// </param>
    /// <param name="description">
    /// Описание транзакции
    /// </param>
    public Transaction(IEnumerable<Operation> operations, IEnumerable<OperationRevertInfo> revertInfos, TransactionDescription description)
      : this(operations, new TransactionId(), description)
    {
      Guard.ThrowIf.Argument.IsNull(revertInfos, nameof(revertInfos));

      _revertInfos = revertInfos.ToList();
    }

    /// <summary>
    /// Идентификатор транзакции
    /// </summary>
    public TransactionId Id { get; }

    /// <summary>
    /// Операции транзакции, в порядке их применения
    /// </summary>
    public IReadOnlyList<Operation> Operations { get; }

    /// <summary>
    /// Описание транзакции
    /// </summary>
    public TransactionDescription Description { get; }

    /// <summary>
    /// Применяет операции транзакции к репозиторию
    /// </summary>
    /// <param name="modelsRepository">
    /// Репозиторий моделей
    /// </param>
    /// <returns>
    /// Описания изменений, сделанных операциями
    /// </returns>
    public IReadOnlyList<ChangeDescription> Apply(IModelsRepository modelsRepository)
    {
      Guard.ThrowIf.Argument.IsNull(modelsRepository, nameof(modelsRepository));

      var results = Operations.Select(modelsRepository.ApplyOperation).Where(result => result.HasEffect).ToList();
      _revertInfos = results.Select(result => result.GetRevertInfo()).ToList();
      return results.Select(result => result.GetChangeDescription()).ToList();
    }

    /// <summary>
    /// Отменяет операции транзакции, последнюю первой
    /// </summary>
    /// <returns>
    /// Описания изменений, сделанных отменой
    /// </returns>
    public IReadOnlyList<ChangeDescription> Unapply()
    {
      var revertInfos = _revertInfos.Reverse().ToList();
      _revertInfos = Array.Empty<OperationRevertInfo>();
      foreach (var revertInfo in revertInfos)
      {
        revertInfo.OperationRevert.Revert();
      }

      return revertInfos.Select(revertInfo => revertInfo.ChangeDescription).ToList();
    }
  }
}
