/*
 * Writes a commit to an IDataStream as a fixed sequence of fields and reads it back in the same
 * order, so the two methods define one layout: commit id, parent id, branch id, message, a count
 * followed by that many transaction ids, then a presence flag and an optional second parent id.
 * Any change to the order or types in one method must be mirrored in the other, or every later
 * field is read from the wrong position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Extensions;
using Eldeza.DataStream;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Serialization
{
  /// <summary>
  /// Сериализатор коммитов
  /// </summary>
  [InstancePerRequest(typeof(IDataProviderLifetimeTag))]
  [LogCalls]
  internal sealed class CommitsSerializer : ICommitsSerializer
  {
    /// <summary>
    /// Сериализует коммит в поток данных
    /// </summary>
    /// <param name="dataStream">
    /// Поток данных, в который будет сериализована коммит
    /// </param>
    /// <param name="commit">
    /// Коммит
    /// </param>
    public void Serialize(IDataStream dataStream, Commit commit)
    {
      Guard.ThrowIf.Argument.IsNull(dataStream, "dataStream");
      Guard.ThrowIf.Argument.IsNull(commit, "commit");

      dataStream.SerializeCommitId(commit.Id);
      dataStream.SerializeCommitId(commit.ParentId);
      dataStream.SerializeBranchId(commit.BranchId);
      dataStream.SerializeString(commit.Message);
      // The count is written before the ids so the reader knows how many to read; a commit with 3
      // transaction ids writes 3 and then three ids, and one with none writes 0 and nothing more.
      dataStream.SerializeInt(commit.TransactionsIds.Count);
      foreach (var transactionId in commit.TransactionsIds)
      {
        dataStream.SerializeTransactionId(transactionId);
      }
      // The second parent is optional, so a bool flag goes first: false alone when it is null, or
      // true followed by the id.
      if (commit.SecondParentId == null)
      {
        dataStream.SerializeBool(false);
      }
      else
      {
        dataStream.SerializeBool(true);
        dataStream.SerializeCommitId(commit.SecondParentId);
      }
    }

    /// <summary>
    /// Десериализует коммит из потока данных
    /// </summary>
    /// <param name="dataStream">
    /// Поток данных, из которого будет десериализован коммит
    /// </param>
    /// <returns>
    /// Коммит
    /// </returns>
    public Commit Deserialize(IDataStream dataStream)
    {
      Guard.ThrowIf.Argument.IsNull(dataStream, "dataStream");

      var currentCommitId = dataStream.DeserializeCommitId();
      var parentCommitId = dataStream.DeserializeCommitId();
      var branchId = dataStream.DeserializeBranchId();
      var message = dataStream.DeserializeString();
      int transactionsIdsCount = dataStream.DeserializeInt();
      var transactionsIds = new List<TransactionId>(transactionsIdsCount);
      for (int i = 0; i < transactionsIdsCount; i++)
      {
        TransactionId transactionId = dataStream.DeserializeTransactionId();
        transactionsIds.Add(transactionId);
      }
      CommitId secondParentCommitId = null;
      bool hasSecondParent = dataStream.DeserializeBool();
      if (hasSecondParent)
      {
        secondParentCommitId = dataStream.DeserializeCommitId();
      }
      
      var commit = new Commit(currentCommitId, parentCommitId, branchId, transactionsIds, message, secondParentCommitId);

      return commit;
    }
  }
}
