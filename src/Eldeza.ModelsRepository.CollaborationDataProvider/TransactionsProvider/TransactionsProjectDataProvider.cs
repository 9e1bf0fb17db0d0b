/*
 * Keeps the working copy's transactions both in a dictionary by id and in a project data file
 * opened with its own extension. That file is wrapped so that values of the model's types are
 * serialized through the type definition schema. OpenExistingData loads the stored transactions
 * into the dictionary, and InitializeBlankData cuts the file at its current position.
 * AddTransaction serializes one transaction onto the stream and flushes it. RemoveTransactions
 * drops ids from the dictionary and rewrites the remaining transactions through WriteAll. The
 * stream is disposed with the provider.
 */
using Eldeza.Collaboration.Serialization;
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.TransactionsProvider
{
    /// <summary>
    /// The project's transactions, kept in the file beside the project's one with their values of the model's types:
    /// each added transaction is appended, removing transactions writes the file anew.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
    internal sealed class TransactionsProjectDataProvider : Disposable, IProjectDataProvider, IEditableTransactionsProvider
    {
        private const string FileExtension = ".transactions";

        private readonly IDataStream _dataStream;
        private readonly ITransactionsSerializer _serializer;
        /// <summary>
        /// The in-memory copy that GetTransaction reads. After OpenExistingData, the file is only
        /// ever written from this dictionary, never read back.
        /// </summary>
        private readonly Dictionary<TransactionId, Transaction> _transactions = new();

        public TransactionsProjectDataProvider(IProjectConfiguration projectConfiguration,
            IConcurrentBinaryDataStreamFactory dataStreamFactory, ITransactionsSerializer serializer,
            IConcurrentTypeDefinitionSchema typeDefinitionSchema)
        {
            Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));
            Guard.ThrowIf.Argument.IsNull(dataStreamFactory, nameof(dataStreamFactory));
            Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));

            _serializer = serializer;
            _dataStream = new CustomTypesDataStream(
                ProjectDataFiles.Open(dataStreamFactory, projectConfiguration, FileExtension),
                new ConcurrentCustomTypeSerializer(typeDefinitionSchema.TypeDefinitions.AsEnumerable()));
        }

        public Transaction GetTransaction(TransactionId transactionId)
        {
            ThrowIfDisposed();
            // An unknown id makes the dictionary indexer throw KeyNotFoundException.
            return _transactions[transactionId];
        }

        public void AddTransaction(Transaction transaction)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(transaction, nameof(transaction));

            // The dictionary is updated first, so a duplicate id throws ArgumentException here
            // before anything reaches the file.
            _transactions.Add(transaction.Id, transaction);
            // The stream stays at its end after reading or writing, so the transaction goes after the stored ones.
            _serializer.Serialize(_dataStream, transaction);
            // Flushed before returning, so each added transaction is pushed through the stream on
            // its own.
            _dataStream.Flush();
        }

        public void RemoveTransactions(IReadOnlyCollection<TransactionId> transactionIds)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(transactionIds, nameof(transactionIds));

            foreach (var id in transactionIds)
            {
                // Ids that are not present are passed over by Dictionary.Remove without error.
                _transactions.Remove(id);
            }

            // The file is rewritten from the remaining transactions rather than edited in place.
            _dataStream.WriteAll(_transactions.Values, _serializer.Serialize);
        }

        public void OpenExistingData()
        {
            ThrowIfDisposed();
            foreach (var transaction in _dataStream.ReadAll(_serializer.Deserialize))
            {
                // A duplicate id in the file makes Add throw, which stops the load part way
                // through.
                _transactions.Add(transaction.Id, transaction);
            }
        }

        public void InitializeBlankData()
        {
            ThrowIfDisposed();
            // Drops whatever the file held past the current position, then flushes that shorter
            // length.
            _dataStream.TrimLengthToCurrentPosition();
            _dataStream.Flush();
        }

        protected override void FreeManagedResources()
        {
            _dataStream.Dispose();
        }
    }
}
