/*
 * Indexes view documents twice, once by view id and once by CAD database id. Both maps always hold
 * the same document-with-lifetime object for a given pair. A non-recursive reader–writer lock
 * guards both maps: adds, removals and clearing take the write lock, and lookups and listings take
 * the read lock. The Count equality between the two maps is checked as an invariant after changes
 * and when testing for emptiness. Lifetimes are only stored and handed back here, never disposed.
 * Entries must be taken out through TryRemoveDocument or RemoveAllAndGet before disposal.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using Prisarix.Scaffolding;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;

namespace Eldeza.CadViewDocuments
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentDwgViewDocumentDictionary : BaseDisposable, IConcurrentDwgViewDocumentDictionary
    {
        private readonly Dictionary<ViewId, DwgViewDocumentWithLifetime> _documentByViewId = new();
        private readonly Dictionary<CadDatabaseId, DwgViewDocumentWithLifetime> _documentByCadDatabaseId = new();

        /// <summary>
        /// No recursion is allowed, so code that already holds this lock must not re-enter a
        /// locking member. For the same reason, the factory passed to TryAddDocument must not call
        /// this dictionary.
        /// </summary>
        private readonly NonPumpingReaderWriterLockWrapper _rwLock = new(LockRecursionPolicy.NoRecursion);

        public bool IsEmpty()
        {
            using (_rwLock.UsingReadLock())
            {
                Guard.ThrowIf.Invariant.Failed(_documentByViewId.Count == _documentByCadDatabaseId.Count, "Dictionaries are inconsistent");
                return _documentByViewId.IsEmpty();
            }
        }

        /// <summary>
        /// The factory runs inside the write lock and only when both keys are absent. This makes
        /// the check and the insert atomic, so two racing adds of the same pair create only one
        /// document.
        /// </summary>
        public bool TryAddDocument(CadDatabaseId databaseId, ViewId documentId, Func<CadDatabaseId, ViewId, DwgViewDocumentWithLifetime> documentFactory, [MaybeNullWhen(false)] out IDwgViewDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(databaseId, nameof(databaseId));
            Guard.ThrowIf.Argument.IsNull(documentFactory, nameof(documentFactory));
            document = null;

            using (_rwLock.UsingWriteLock())
            {
                var isContainsDocumentId = _documentByViewId.ContainsKey(documentId);
                var isContainsBlockTableRecordId = _documentByCadDatabaseId.ContainsKey(databaseId);

                // A match on only one key means the maps disagree. For example, if V1 is stored
                // with D1, then adding (D2, V1) finds the view id but not the database id and
                // fails the guard. Adding (D1, V1) again finds both keys and returns false.
                if (isContainsBlockTableRecordId || isContainsDocumentId)
                {
                    Guard.ThrowIf.Invariant.Failed((isContainsDocumentId && isContainsBlockTableRecordId), "Patrial match of identifiers");
                    return false;
                }

                // The factory is called before either Add, so if it throws, neither map has
                // changed.
                var documentWithLifetime = documentFactory(databaseId, documentId);
                document = documentWithLifetime.Document;
                _documentByViewId.Add(documentId, documentWithLifetime);
                _documentByCadDatabaseId.Add(databaseId, documentWithLifetime);
                return true;
            }
        }

        /// <summary>
        /// Takes the entries and clears both maps under a single write lock, so no reader sees a
        /// half-cleared state. The caller receives the entries and is then responsible for their
        /// lifetimes.
        /// </summary>
        internal ConstantList<DwgViewDocumentWithLifetime> RemoveAllAndGet()
        {
            using (_rwLock.UsingWriteLock())
            {
                var res = CollectViewDocuments(x => x);
                _documentByCadDatabaseId.Clear();
                _documentByViewId.Clear();
                return res;
            }
        }

        public bool TryRemoveDocument(CadDatabaseId databaseId, out DwgViewDocumentWithLifetime documentWithLifetime)
        {
            Guard.ThrowIf.Argument.IsNull(databaseId, nameof(databaseId));

            using (_rwLock.UsingWriteLock())
            {
                // Short-circuits: if the database id is absent, the view map is untouched and
                // false is returned. Otherwise the view entry is removed by the ViewId stored on
                // the document itself, not by an id supplied by the caller.
                var isSucceeded = _documentByCadDatabaseId.Remove(databaseId, out documentWithLifetime) && _documentByViewId.Remove(documentWithLifetime.Document.ViewId);
                Guard.ThrowIf.Invariant.Failed(_documentByViewId.Count == _documentByCadDatabaseId.Count, "Dictionaries are inconsistent after removing document");
                return isSucceeded;
            }
        }

        public bool TryGetDocument(CadDatabaseId databaseId, [MaybeNullWhen(false)] out IDwgViewDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(databaseId, nameof(databaseId));
            return TryGetDocument(databaseId, _documentByCadDatabaseId, out document);
        }

        public bool ContainsDocument(ViewId viewId)
        {
            using (_rwLock.UsingReadLock())
            {
                return _documentByViewId.ContainsKey(viewId);
            }
        }

        public bool TryGetDocument(ViewId documentId, [MaybeNullWhen(false)] out IDwgViewDocument document)
        {
            return TryGetDocument(documentId, _documentByViewId, out document);
        }

        public ConstantList<ViewId> GetDocumentIds()
        {
            using (_rwLock.UsingReadLock())
            {
                return CollectViewDocuments(x => x.Document.ViewId);
            }
        }

        /// <summary>
        /// Does not lock by itself, so callers must already hold the read or write lock. The
        /// builder is presized from the view map's count.
        /// </summary>
        private ConstantList<T> CollectViewDocuments<T>(Func<DwgViewDocumentWithLifetime, T> selector)
        {
            var builder = ConstantList.CreateBuilder<T>(_documentByViewId.Count);
            builder.AddRange(_documentByViewId.Values.Select(selector));
            return builder.MoveToConstant();
        }

        /// <summary>
        /// Shared lookup for both key types. The document is read out under the read lock, but the
        /// caller uses it after the lock is released.
        /// </summary>
        private bool TryGetDocument<T>(T id, Prisarix.Collections.WriteProtected.ReadOnly.Dictionary.ReadOnlyDictionary<T, DwgViewDocumentWithLifetime> documentById, [MaybeNullWhen(false)] out IDwgViewDocument document)
        {
            using (_rwLock.UsingReadLock())
            {
                if (documentById.TryGetValue(id, out var documentWithLifetime))
                {
                    document = documentWithLifetime.Document;
                    return true;
                }

                document = null;
                return false;
            }
        }

        protected override void FreeManagedResources()
        {
            // Fails if any entry is still stored. The lock is disposed only after this check.
            Guard.ThrowIf.Invariant.Failed(_documentByViewId.IsEmpty() && _documentByCadDatabaseId.IsEmpty(), "Dictionaries need to be cleared");
            _rwLock.Dispose();
        }
    }
}
