/*
 * Writes a transaction as its id, the number of operations, its description, and then each
 * operation through IOperationsSerializer, and reads these fields back in the same order to
 * rebuild it. Each operation carries its own start and end markers, so an operation that is
 * misread raises an exception at that operation.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Extensions;
using Eldeza.DataStream;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Serialization
{
  /// <summary>
  /// Сериализатор транзакций коллаборации
  /// </summary>
  [InstancePerRequest(typeof(IDataProviderLifetimeTag))]
  [LogCalls]
  internal sealed class TransactionsSerializer : ITransactionsSerializer
  {
    /// <summary>
    /// Сериализует транзакцию в поток данных
    /// </summary>
    /// <param name="dataStream">
    /// Поток данных, в который будет сериализована транзакция
    /// </param>
    /// <param name="transaction">
    /// Транзакция
    /// </param>
    public void Serialize(IDataStream dataStream, Transaction transaction)
    {
      Guard.ThrowIf.Argument.IsNull(transaction, "transaction");
      Guard.ThrowIf.Argument.IsNull(dataStream, "dataStream");
      
      dataStream.SerializeTransactionId(transaction.Id);
      // The count comes before the description, and Deserialize reads them in that same order;
      // swapping them on only one side would read description bytes as the count.
      dataStream.SerializeInt(transaction.Operations.Count);
      dataStream.SerializeTransactionDescription(transaction.Description);
      foreach (var operation in transaction.Operations)
      {
        _operationsSerializer.SerializeOperation(operation, dataStream);
      }
    }

    /// <summary>
    /// Десериализует транзакцию из потока данных
    /// </summary>
    /// <param name="dataStream">
    /// Поток данных, из которого будет десериализована транзакция
    /// </param>
    /// <returns>
    /// Транзакция
    /// </returns>
    public Transaction Deserialize(IDataStream dataStream)
    {
      Guard.ThrowIf.Argument.IsNull(dataStream, "dataStream");

      var transactionId = dataStream.DeserializeTransactionId();
      int operationsCount = dataStream.DeserializeInt();
      var transactionDescription = dataStream.DeserializeTransactionDescription();
      // The stored count sets how many operations are read; with 0 the loop is skipped and the
      // transaction gets an empty list.
      var operations = new List<Collaboration.Core.Operations.Operation>(operationsCount);
      for (int i = 0; i < operationsCount; i++)
      {
        operations.Add(_operationsSerializer.DeserializeOperation(dataStream));
      }
      var transaction = new Transaction(operations, transactionId, transactionDescription);

      return transaction;
    }

    /// <summary>
    /// The operations serializer is injected once and shared by both methods, so operations are
    /// framed the same way when writing and reading.
    /// </summary>
    public TransactionsSerializer(IOperationsSerializer operationsSerializer)
    {
      Guard.ThrowIf.Argument.IsNull(operationsSerializer, "operationsSerializer");
      _operationsSerializer = operationsSerializer;
    }

    private readonly IOperationsSerializer _operationsSerializer;
  }
}
