/*
 * Round-trips collaboration entities through a binary data stream over a MemoryStream.
 * Transactions go through a TransactionsSerializer whose operations serializer knows only
 * new-model operations, and commits go through a CommitsSerializer. Write captures the bytes that
 * one action produces and Stream reopens them for reading, so a test can edit the bytes in
 * between.
 */
using System;
using System.IO;
using System.Linq;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Serialization;
using Eldeza.Collaboration.Serialization.OperationSerializers;
using Eldeza.Collaboration.VCS;
using Eldeza.DataStream;
using Eldeza.DataStream.Implementation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The binary format of collaboration entities (Eldeza.Collaboration.Serialization): transactions with their framed operations, and commits.
/// </summary>
public sealed class CollaborationSerializationTests
{
    /// <summary>
    /// Only NewModelOperationSerializer is registered, so the tests write only new-model
    /// operations.
    /// </summary>
    private readonly TransactionsSerializer _transactions =
        new(new OperationsSerializer(new IAtomicOperationSerializer[] { new NewModelOperationSerializer() }));

    private readonly ModelId _first = new(Guid.NewGuid()), _second = new(Guid.NewGuid());

    [Fact]
    public void A_transaction_is_read_back_as_written()
    {
        var written = new Transaction(new[] { new NewModelOperation(_first), new NewModelOperation(_second) }, new TransactionId(),
            TransactionDescription.Commit);

        var read = _transactions.Deserialize(Stream(Write(stream => _transactions.Serialize(stream, written))));

        Assert.Equal(written.Id, read.Id);
        Assert.Equal(TransactionDescription.Commit, read.Description);
        // Operation order is kept: the model ids come back first, then second.
        Assert.Equal(new[] { _first, _second }, read.Operations.Cast<NewModelOperation>().Select(operation => operation.ModelId));
    }

    [Fact]
    public void An_operation_frame_cut_short_is_refused()
    {
        var written = new Transaction(new[] { new NewModelOperation(_first), new NewModelOperation(_second) }, new TransactionId(),
            TransactionDescription.Commit);
        var bytes = Write(stream => _transactions.Serialize(stream, written)).ToList();
        // Header: id (16), count (4), description (4); then the first frame's start marker and operation id.
        bytes.RemoveAt(16 + 4 + 4 + 2);

        Assert.Contains("end byte", Assert.Throws<ArgumentException>(() => _transactions.Deserialize(Stream(bytes.ToArray()))).Message);
    }

    [Fact]
    public void A_commit_keeps_its_transactions_in_order_and_its_second_parent_only_when_it_has_one()
    {
        var commits = new CommitsSerializer();
        var ids = new[] { new TransactionId(), new TransactionId() };
        // The merge commit has a second parent and two transaction ids; the plain commit follows
        // it, has no second parent and, through Take(0), no transaction ids.
        var merge = new Commit(new CommitId(), CommitId.EmptyId, new BranchId(), ids, "merge", new CommitId());
        var plain = new Commit(new CommitId(), merge.Id, merge.BranchId, ids.Take(0), "plain", null);

        var stream = Stream(Write(data => { commits.Serialize(data, merge); commits.Serialize(data, plain); }));
        // C# evaluates tuple elements left to right, so the merge commit is read first; the second
        // read works only if the first consumed exactly the merge commit's bytes.
        var (readMerge, readPlain) = (commits.Deserialize(stream), commits.Deserialize(stream));

        Assert.Equal((merge.Id, merge.SecondParentId, "merge"), (readMerge.Id, readMerge.SecondParentId, readMerge.Message));
        Assert.Equal(ids, readMerge.TransactionsIds);
        Assert.Equal((merge.Id, merge.BranchId), (readPlain.ParentId, readPlain.BranchId));
        Assert.Null(readPlain.SecondParentId);
        Assert.Empty(readPlain.TransactionsIds);
    }

    private static byte[] Write(Action<IDataStream> write)
    {
        var memory = new MemoryStream();
        // The data stream is disposed before the bytes are taken, and MemoryStream.ToArray still
        // works on a closed memory stream.
        using (var stream = Factory.CreateDataStream(memory))
            write(stream);
        return memory.ToArray();
    }

    private static IDataStream Stream(byte[] bytes) => Factory.CreateDataStream(new MemoryStream(bytes));

    /// <summary>
    /// Static field initializers run before any static member is used, so Write and Stream can rely
    /// on Factory even though it is declared after them.
    /// </summary>
    private static readonly ConcurrentBinaryDataStreamFactory Factory = new();
}
