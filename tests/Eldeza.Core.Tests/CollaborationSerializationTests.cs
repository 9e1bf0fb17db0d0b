using System;
using System.IO;
using System.Linq;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Serialization;
using Eldeza.Collaboration.Serialization.OperationSerializers;
using Eldeza.Collaboration.VCS;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The binary format of collaboration entities (030): transactions with their framed operations, and commits.
/// </summary>
public sealed class CollaborationSerializationTests
{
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
        var merge = new Commit(new CommitId(), CommitId.EmptyId, new BranchId(), ids, "merge", new CommitId());
        var plain = new Commit(new CommitId(), merge.Id, merge.BranchId, ids.Take(0), "plain", null);

        var stream = Stream(Write(data => { commits.Serialize(data, merge); commits.Serialize(data, plain); }));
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
        using (var stream = new BinaryStream(memory))
            write(stream);
        return memory.ToArray();
    }

    private static IDataStream Stream(byte[] bytes) => new BinaryStream(new MemoryStream(bytes));

    /// <summary>A plain binary data stream over a memory stream (the project's own data stream is not in the build).</summary>
    private sealed class BinaryStream(MemoryStream memory) : IDataStream
    {
        private readonly BinaryWriter _writer = new(memory);
        private readonly BinaryReader _reader = new(memory);
        public long Position => memory.Position;
        public long Length => memory.Length;
        public void SerializeBool(bool value) => _writer.Write(value);
        public bool DeserializeBool() => _reader.ReadBoolean();
        public void SerializeByte(byte value) => _writer.Write(value);
        public byte DeserializeByte() => _reader.ReadByte();
        public void SerializeInt(int value) => _writer.Write(value);
        public int DeserializeInt() => _reader.ReadInt32();
        public void SerializeUInt(uint value) => _writer.Write(value);
        public uint DeserializeUInt() => _reader.ReadUInt32();
        public void SerializeLong(long value) => _writer.Write(value);
        public long DeserializeLong() => _reader.ReadInt64();
        public void SerializeString(string value) => _writer.Write(value);
        public string DeserializeString() => _reader.ReadString();
        public void SerializeGuid(Guid value) => _writer.Write(value.ToByteArray());
        public Guid DeserializeGuid() => new(_reader.ReadBytes(16));
        public void SerializeCustomType(Type type, object value) => throw new NotSupportedException();
        public object DeserializeCustomType(Type type) => throw new NotSupportedException();
        public void SeekToBegin() => throw new NotSupportedException();
        public void TrimLengthToCurrentPosition() => throw new NotSupportedException();
        public void Flush() => _writer.Flush();
        public void Dispose() => Flush();
    }
}
