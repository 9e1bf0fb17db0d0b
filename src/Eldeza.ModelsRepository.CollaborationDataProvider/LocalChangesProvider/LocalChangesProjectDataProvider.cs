/*
 * Keeps the ordered ids of the transactions made since the current commit, both in memory and in a
 * side file that is rewritten whole on each change. The working copy edits the list by keeping a
 * prefix and appending new ids, or by clearing it. Both calls return false and leave the file
 * untouched when nothing would change. OpenExistingData loads the list or InitializeBlankData
 * writes an empty file before either is used.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Extensions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.LocalChangesProvider
{
    /// <summary>
    /// The ids of the local changes, kept in the file beside the project's one; every change writes the file anew.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
    internal sealed class LocalChangesProjectDataProvider : Disposable, IProjectDataProvider, IEditableLocalChangesProvider
    {
        private const string FileExtension = ".changes";

        private readonly IDataStream _dataStream;
        /// <summary>
        /// Holds the ids in the order the transactions were applied, matching the record order in
        /// the file.
        /// </summary>
        private readonly List<TransactionId> _localChanges = new();

        public LocalChangesProjectDataProvider(IProjectConfiguration projectConfiguration,
            IConcurrentBinaryDataStreamFactory dataStreamFactory)
        {
            Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));
            Guard.ThrowIf.Argument.IsNull(dataStreamFactory, nameof(dataStreamFactory));

            _dataStream = ProjectDataFiles.Open(dataStreamFactory, projectConfiguration, FileExtension);
        }

        public ConstantList<TransactionId> LocalChanges => _localChanges.ToConstantList();

        public bool TryUpdateChanges(int keptCount, IReadOnlyList<TransactionId> addedTransactionIds)
        {
            Guard.ThrowIf.Argument.IsNull(addedTransactionIds, nameof(addedTransactionIds));
            // A call that keeps every id and adds none changes nothing, for example 3 saved ids
            // with keptCount 3 and an empty list.
            if (keptCount == _localChanges.Count && addedTransactionIds.Count == 0)
            {
                return false;
            }

            // Drops every id past keptCount, so 5 saved ids with keptCount 2 leave 2 and the added
            // ids follow them. A keptCount below zero or above Count makes RemoveRange throw
            // before anything is saved.
            _localChanges.RemoveRange(keptCount, _localChanges.Count - keptCount);
            _localChanges.AddRange(addedTransactionIds);
            Save();
            return true;
        }

        public bool TryClearChanges()
        {
            // An empty list returns false without touching the file.
            if (_localChanges.Count == 0)
            {
                return false;
            }

            _localChanges.Clear();
            Save();
            return true;
        }

        public void OpenExistingData()
        {
            ThrowIfDisposed();
            // Each record is one serialized transaction id, and reading runs until the stream
            // ends.
            _localChanges.AddRange(_dataStream.ReadAll(stream => stream.DeserializeTransactionId()));
        }

        /// <summary>
        /// Writing the empty list truncates whatever the file held.
        /// </summary>
        public void InitializeBlankData() => Save();

        protected override void FreeManagedResources()
        {
            _dataStream.Dispose();
        }

        private void Save()
        {
            ThrowIfDisposed();
            // Seeks to the start, writes every id, trims the rest and flushes.
            _dataStream.WriteAll(_localChanges, (stream, id) => stream.SerializeTransactionId(id));
        }
    }
}
