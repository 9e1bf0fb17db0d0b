using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Eldeza.Collaboration.VCS.Extensions
{
  /// <summary>
  /// Запись и чтение идентификаторов и описаний истории проекта в потоке данных
  /// </summary>
  public static class VCSSerializerExtensions
  {
    /// <summary>
    /// Записывает идентификатор ветки
    /// </summary>
    public static void SerializeBranchId(this IPrimitiveSerializer serializer, BranchId branchId)
    {
      Guard.ThrowIf.Argument.IsNull(branchId, nameof(branchId));
      serializer.SerializeGuid(branchId.Value);
    }

    /// <summary>
    /// Читает идентификатор ветки
    /// </summary>
    public static BranchId DeserializeBranchId(this IPrimitiveSerializer serializer) => new BranchId(serializer.DeserializeGuid());

    /// <summary>
    /// Записывает идентификатор коммита
    /// </summary>
    public static void SerializeCommitId(this IPrimitiveSerializer serializer, CommitId commitId)
    {
      Guard.ThrowIf.Argument.IsNull(commitId, nameof(commitId));
      serializer.SerializeGuid(commitId.Value);
    }

    /// <summary>
    /// Читает идентификатор коммита
    /// </summary>
    public static CommitId DeserializeCommitId(this IPrimitiveSerializer serializer) => new CommitId(serializer.DeserializeGuid());

    /// <summary>
    /// Записывает идентификатор транзакции
    /// </summary>
    public static void SerializeTransactionId(this IPrimitiveSerializer serializer, TransactionId transactionId)
    {
      Guard.ThrowIf.Argument.IsNull(transactionId, nameof(transactionId));
      serializer.SerializeGuid(transactionId.Value);
    }

    /// <summary>
    /// Читает идентификатор транзакции
    /// </summary>
    public static TransactionId DeserializeTransactionId(this IPrimitiveSerializer serializer) => new TransactionId(serializer.DeserializeGuid());

    /// <summary>
    /// Записывает описание транзакции его номером
    /// </summary>
    public static void SerializeTransactionDescription(this IPrimitiveSerializer serializer, TransactionDescription description) =>
      serializer.SerializeInt((int)description);

    /// <summary>
    /// Читает описание транзакции по его номеру
    /// </summary>
    public static TransactionDescription DeserializeTransactionDescription(this IPrimitiveSerializer serializer) =>
      (TransactionDescription)serializer.DeserializeInt();
  }
}
