/*
 * Keeps the per-project set of DWG view documents on top of a concurrent two-key dictionary, where
 * each document is filed under both a CAD database id and a view id and carries its own child
 * lifetime. Adding goes through the dictionary, which calls back into CreateDocument only when
 * neither key is already present. A successful add publishes a document-added event carrying the
 * view id and hands the caller a reference wrapping the document. Removal disposes the document's
 * lifetime once it has left the dictionary. Lookups by either key return references or translate
 * one id into the other. All documents must be removed before this container is disposed.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewDocuments.Synchronization;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Scaffolding;

namespace Eldeza.CadViewDocuments
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentDwgViewDocumentContainer : BaseDisposable, IConcurrentDwgViewDocumentContainer, IConcurrentViewDatabaseIdProvider
    {
        /// <summary>
        /// Parent lifetime from which CreateDocument derives one separate child lifetime per
        /// document.
        /// </summary>
        private readonly ILifetime _lifetime;
        private readonly IConcurrentDwgViewDocumentDictionary _dwgViewDocumentDictionary;
        private readonly IFactory<CadDatabaseId, ViewId, IDwgViewDocument> _documentFactory;
        private readonly IConcurrentEventPublisher _eventPublisher;

        public ConcurrentDwgViewDocumentContainer(ILifetime lifetime,
            IConcurrentDwgViewDocumentDictionary dwgViewDocumentDictionary, IFactory<CadDatabaseId, ViewId, IDwgViewDocument> documentFactory, IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(dwgViewDocumentDictionary, nameof(dwgViewDocumentDictionary));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(documentFactory, nameof(documentFactory));
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

            _lifetime = lifetime;
            _dwgViewDocumentDictionary = dwgViewDocumentDictionary;
            _documentFactory = documentFactory;
            _eventPublisher = eventPublisher;
        }

        /// <summary>
        /// Returns false with a default reference when the pair is already registered, and the
        /// document factory is not invoked in that case. For example, adding (D1, V1) twice yields
        /// true and then false, with only one document created.
        /// </summary>
        public bool TryAddViewDocument(CadDatabaseId databaseId, ViewId viewId, out DwgViewDocumentReference documentReference)
        {
            Guard.ThrowIf.Argument.IsNull(databaseId, nameof(databaseId));

            if (!_dwgViewDocumentDictionary.TryAddDocument(databaseId, viewId, CreateDocument, out var document))
            {
                documentReference = default;
                return false;
            }

            // The event is published only after a real insertion and outside the dictionary's
            // lock. Its source is the read-only container interface type, which is not this class.
            _eventPublisher.Publish(typeof(IConcurrentReadOnlyDwgViewDocumentContainer), new ViewDocumentAddedEventArgs(viewId));
            documentReference = new DwgViewDocumentReference(document);
            return true;
        }

        public bool TryRemoveDocument(CadDatabaseId databaseId)
        {
            Guard.ThrowIf.Argument.IsNull(databaseId, nameof(databaseId));

            // When the database id is unknown, nothing is disposed and no event is published.
            if (!_dwgViewDocumentDictionary.TryRemoveDocument(databaseId, out var documentWithLifetime))
            {
                return false;
            }

            // The document is disposed only after it has left both maps, so concurrent lookups can
            // no longer return it. The lifetime passed to the factory ends here.
            documentWithLifetime.Lifetime.Dispose();
            return true;
        }

        public bool ContainsDocument(ViewId viewId)
        {
            return _dwgViewDocumentDictionary.ContainsDocument(viewId);
        }

        public bool TryGetDocument(CadDatabaseId databaseId, out DwgViewDocumentReference documentReference)
        {
            Guard.ThrowIf.Argument.IsNull(databaseId, nameof(databaseId));

            if (!_dwgViewDocumentDictionary.TryGetDocument(databaseId, out var document))
            {
                documentReference = default;
                return false;
            }

            documentReference = new DwgViewDocumentReference(document);
            return true;
        }

        public bool TryGetDocument(ViewId viewId, out DwgViewDocumentReference documentReference)
        {
            if (!_dwgViewDocumentDictionary.TryGetDocument(viewId, out var document))
            {
                documentReference = default;
                return false;
            }

            documentReference = new DwgViewDocumentReference(document);
            return true;
        }

        public ConstantList<ViewId> GetDocumentIds()
        {
            return _dwgViewDocumentDictionary.GetDocumentIds();
        }

        /// <summary>
        /// On a miss the out value is ViewId.Empty rather than default, so callers can compare
        /// against it.
        /// </summary>
        public bool TryGetViewId(CadDatabaseId databaseId, out ViewId viewId)
        {
            Guard.ThrowIf.Argument.IsNull(databaseId, nameof(databaseId));

            if (_dwgViewDocumentDictionary.TryGetDocument(databaseId, out var document))
            {
                viewId = document.ViewId;
                return true;
            }

            viewId = ViewId.Empty;
            return false;
        }

        public bool TryGetDatabaseId(ViewId viewId, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out CadDatabaseId databaseId)
        {
            if (!_dwgViewDocumentDictionary.TryGetDocument(viewId, out var document))
            {
                // Null is paired with false, as MaybeNullWhen(false) declares, so callers must
                // check the return value before using the id.
                databaseId = null;
                return false;
            }

            databaseId = document.DwgDatabaseId;
            return true;
        }

        protected override void FreeManagedResources()
        {
            // This container does not dispose the lifetimes of documents that remain. Disposing it
            // while any document is still registered fails this postcondition instead.
            Guard.ThrowIf.Postcondition.Failed(_dwgViewDocumentDictionary.IsEmpty(), "All documents must be removed before disposing");
        }

        /// <summary>
        /// The dictionary calls this while holding its write lock, so it must not call back into
        /// the dictionary. The child lifetime is created first and handed to the factory so that
        /// whatever the document resolves belongs to that lifetime. TryRemoveDocument later
        /// disposes the lifetime as a whole.
        /// </summary>
        private DwgViewDocumentWithLifetime CreateDocument(CadDatabaseId databaseId, ViewId documentId)
        {
            var lifetimeDocument = _lifetime.CreateLifetime();
            return new(_documentFactory.Create(lifetimeDocument, databaseId, documentId), lifetimeDocument);
        }
    }
}
