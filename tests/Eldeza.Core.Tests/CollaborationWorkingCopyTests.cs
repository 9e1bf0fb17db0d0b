/*
 * Tests the local working copy over an in-memory transactions store and a repository state that
 * knows no data types, so only model creation is applied. Operations are applied, then committed
 * as a transaction that undo reverts and redo reapplies. Uncommitted operations block undo and
 * redo and can be rolled back. A last test drives the local-changes serializer's rollback against
 * a scripted stream that only counts positions and markers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Core.Result;
using Eldeza.Collaboration.Core.State;
using Eldeza.Collaboration.VCS;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;
using Eldeza.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The local working copy (Eldeza.ModelsRepository.CollaborationDataProvider): operations committed as transactions, undone and redone on the model state.
/// </summary>
public sealed class CollaborationWorkingCopyTests
{
    /// <summary>
    /// One commit description with the default mode, shared by every commit the tests make.
    /// </summary>
    private static readonly TransactionInfo Normal = new(TransactionDescription.Commit, TransactionMode.Default);

    private readonly Transactions _transactions = new();
    private readonly RepositoryWorkingCopy _copy;
    private readonly ModelId _model = new(Guid.NewGuid());

    public CollaborationWorkingCopyTests()
    {
        // The type schema gets no definitions or generators, which is enough because NoData
        // declares no data types.
        var fields = new FieldFactory(new ConcurrentTypeDefinitionSchema(Array.Empty<ITypeDefinition>(), Array.Empty<ITypeDefinitionGenerator>(),
            Array.Empty<IAggregatingTypeDefinitionGenerator>(), new ConcurrentCustomTypeSerializerFactory()));
        var repository = new Eldeza.Collaboration.Core.State.ModelsRepository(new RepositoryState(new ModelStateFactory(new NoData(), fields)), new OperationRevertRegistry());
        // The working copy starts with no applied transactions, and every transaction it commits
        // lands in _transactions.
        _copy = new RepositoryWorkingCopy(_transactions, repository, Array.Empty<TransactionId>().ToReadOnly());
    }

    [Fact]
    public void A_committed_operation_is_undone_and_redone()
    {
        _copy.ApplyOperation(new NewModelOperation(_model));
        // Committing one applied operation yields a single item.
        Assert.Single(_copy.CommitTransaction(Normal));

        Assert.Single(_copy.UndoTransaction());
        // After undo the model is gone from the repository state, and the undone transaction
        // becomes redoable.
        Assert.False(_copy.RepositoryState.TryGetModel(_model, out _));
        Assert.True(_copy.CanRedo);

        Assert.Single(_copy.RedoTransaction());
        Assert.True(_copy.RepositoryState.TryGetModel(_model, out _));
        // One transaction is applied and nothing is left to redo.
        Assert.Equal((1, 0), (_copy.AppliedTransactionsCount, _copy.UnappliedTransactionsCount));
    }

    [Fact]
    public void Undo_or_redo_is_refused_while_operations_are_uncommitted_and_a_new_commit_drops_the_redo_history()
    {
        _copy.ApplyOperation(new NewModelOperation(_model));
        // Undo is refused while an applied operation is still uncommitted.
        Assert.Throws<InvalidOperationException>(() => _copy.UndoTransaction());
        _copy.CommitTransaction(Normal);
        _copy.UndoTransaction();

        _copy.ApplyOperation(new NewModelOperation(new ModelId(Guid.NewGuid())));
        // Committing after an undo drops the undone transaction, so redo has nothing left and
        // throws.
        _copy.CommitTransaction(Normal);

        Assert.False(_copy.CanRedo);
        Assert.Throws<InvalidOperationException>(() => _copy.RedoTransaction());
    }

    [Fact]
    public void A_rollback_reverts_the_uncommitted_operations()
    {
        _copy.ApplyOperation(new NewModelOperation(_model));

        _copy.RollbackUncommittedOperations();

        Assert.False(_copy.RepositoryState.TryGetModel(_model, out _));
        // After the rollback there is nothing to commit, so the commit yields nothing and leaves
        // nothing to undo.
        Assert.Empty(_copy.CommitTransaction(Normal));
        Assert.False(_copy.CanUndo);
    }

    [Fact]
    public void Rolling_back_the_last_of_local_changes_written_together_returns_to_where_its_id_began()
    {
        // The stream is a proxy whose Invoke counts bytes for each member called, so no real bytes
        // are written.
        var stream = DispatchProxy.Create<ISeekableByMarkersDataStream, MarkedStream>();
        var serializer = new LocalChangesSerializer();

        serializer.SerializeLocalChanges(stream, [new TransactionId(), new TransactionId()]);
        serializer.Rollback(stream, 1);

        // An id takes 16 bytes and a marker 8: the second id began after the first pair.
        Assert.Equal(24, stream.Position);
    }

    /// <summary>Ids of 16 bytes and markers of 8; seeking back goes to the position kept by the marker that ends at or before the current one.</summary>
    public class MarkedStream : DispatchProxy
    {
        /// <summary>
        /// Markers in write order, each with the position where it ends and the position passed
        /// when it was written; Last throws InvalidOperationException when no marker ends at or
        /// before the current position.
        /// </summary>
        private readonly List<(long End, long Kept)> _markers = [];
        private long _position;

        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
        {
            switch (targetMethod!.Name)
            {
                case "get_Position": return _position;
                case "SerializeGuid": _position += 16; return null;
                // The argument is recorded as the position to return to, and the call returns the
                // position just past the marker.
                case "SerializePositionMarker": _position += 8; _markers.Add((_position, (long)args![0]!)); return _position;
                case "SeekByPreviousPositionMarker": return _position = _markers.Last(marker => marker.End <= _position).Kept;
                // Any other member fails the test, so the serializer may use only these four.
                default: throw new InvalidOperationException($"{targetMethod.Name} was not to be called.");
            }
        }
    }

    /// <summary>The transactions the working copy adds, by id.</summary>
    private sealed class Transactions : Dictionary<TransactionId, Transaction>, IEditableTransactionsProvider
    {
        /// <summary>
        /// An unknown id throws KeyNotFoundException from the indexer, and adding an id twice
        /// throws ArgumentException from Dictionary.Add.
        /// </summary>
        public Transaction GetTransaction(TransactionId transactionId) => this[transactionId];
        public void AddTransaction(Transaction transaction) => Add(transaction.Id, transaction);
        /// <summary>
        /// These tests expect no removal, so a call fails the test.
        /// </summary>
        public void RemoveTransactions(IReadOnlyCollection<TransactionId> transactionIds) => throw new NotSupportedException();
    }

    /// <summary>A schema with no data types: the tests create models only.</summary>
    private sealed class NoData : IConcurrentRepositoryDataSchema
    {
        public IEnumerable<IDataDescriptor> DataDescriptors => Array.Empty<IDataDescriptor>();
        /// <summary>
        /// Every lookup throws, as no data type exists.
        /// </summary>
        public IDataDescriptor GetData(DataTypeId typeId) => throw new KeyNotFoundException();
        public IDataDescriptor GetData(Type ifaceType) => throw new KeyNotFoundException();
        public ConstantSet<DataTypeId> GetDataIdsOfType(Type keyType) => ConstantSet<DataTypeId>.Empty;
    }
}
