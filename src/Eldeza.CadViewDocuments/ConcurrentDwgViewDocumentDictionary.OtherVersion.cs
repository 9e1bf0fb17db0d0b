/*
 * Keeps open view documents indexed both by CAD database id and by view id, with the two
 * dictionaries holding the same entry objects. Every read and write of either dictionary takes the
 * same lock on the database-id dictionary, so the two indexes are never seen half-updated. Adding
 * checks both keys and only then calls the caller's factory, and removing by database id also
 * drops the matching view-id entry. Lookups return only the IDwgViewDocument. The caller removing
 * an entry receives the whole DwgViewDocumentWithLifetime. All members except IsEmpty and Dispose
 * call the disposal guard first.
 */
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Collections;
using Prisarix.Scaffolding;

namespace Eldeza.CadViewDocuments;

using Eldeza.Container;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Container.App.Services.Attributes;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

[LifetimeManager(typeof(IConcurrentDwgViewDocumentDictionary), LifetimeRequirement.Scoped)]
[LoggingInterceptor]
[GuardFromConcurrentDisposeInterceptor]
sealed class ConcurrentDwgViewDocumentDictionary : IConcurrentDwgViewDocumentDictionary, IDisposable
{
    /// <summary>
    /// Index by view id; its values are the same objects stored in _databaseIdDocuments.
    /// </summary>
    readonly Dictionary<ViewId, DwgViewDocumentWithLifetime> _viewIdDocuments = [];
    /// <summary>
    /// Index by database id; it is also the lock object that protects both dictionaries.
    /// </summary>
    readonly Dictionary<CadDatabaseId, DwgViewDocumentWithLifetime> _databaseIdDocuments = [];
    readonly Disposer _disposer = new();

    public bool IsEmpty()
    {
        lock (_databaseIdDocuments)
        {
            return _databaseIdDocuments.Count == 0;
        }
    }
    
    public bool TryAddDocument(
        CadDatabaseId databaseId,
        ViewId documentId,
        Func<CadDatabaseId, ViewId, DwgViewDocumentWithLifetime> documentFactory,
        [MaybeNullWhen(false)] out IDwgViewDocument document
    )
    {
        Guard.ThrowIf.Disposed(_disposer);

        lock (_databaseIdDocuments)
        {
            // A clash on either key rejects the add before the factory runs, which keeps the two
            // indexes one-to-one and creates no document for a duplicate.
            if (_databaseIdDocuments.ContainsKey(databaseId) || _viewIdDocuments.ContainsKey(documentId))
            {
                document = null;
                return false;
            }

            // The factory runs while the lock is held, so other callers wait until it returns; if
            // it throws, neither dictionary has been changed yet.
            var documentWithLifetime = documentFactory(databaseId, documentId);

            document = documentWithLifetime.Document;
            
            _databaseIdDocuments.Add(databaseId, documentWithLifetime);
            _viewIdDocuments.Add(documentId, documentWithLifetime);
            
            return true;
        }
    }

    public bool TryRemoveDocument(CadDatabaseId databaseId, out DwgViewDocumentWithLifetime documentWithLifetime)
    {
        Guard.ThrowIf.Disposed(_disposer);

        lock (_databaseIdDocuments)
        {
            if (_databaseIdDocuments.Remove(databaseId, out var _documentWithLifetime))
            {
                // The view-id entry is found through the stored document's DocumentId, not through
                // an id passed in by the caller.
                _viewIdDocuments.Remove(_documentWithLifetime.Document.DocumentId);
                documentWithLifetime = _documentWithLifetime;
                return true;
            }
        }

        // The null-forgiving value only satisfies the non-nullable out parameter; callers must
        // check the return value before using it.
        documentWithLifetime = null!;
        return false;
    }

    public bool TryGetDocument(CadDatabaseId databaseId, [MaybeNullWhen(false)] out IDwgViewDocument document)
    {
        Guard.ThrowIf.Disposed(_disposer);

        lock (_databaseIdDocuments)
        {
            if (_databaseIdDocuments.TryGetValue(databaseId, out var documentWithLifetime))
            {
                document = documentWithLifetime.Document;
                return true;
            }
        }

        document = null;
        return false;
    }
    
    public bool ContainsDocument(ViewId viewId)
    {
        Guard.ThrowIf.Disposed(_disposer);

        lock (_databaseIdDocuments)
        {
            return _viewIdDocuments.ContainsKey(viewId);
        }
    }

    public bool TryGetDocument(ViewId documentId, [MaybeNullWhen(false)] out IDwgViewDocument document)
    {
        Guard.ThrowIf.Disposed(_disposer);

        lock (_databaseIdDocuments)
        {
            if (_viewIdDocuments.TryGetValue(documentId, out var documentWithLifetime))
            {
                document = documentWithLifetime.Document;
                return true;
            }
        }

        document = null;
        return false;
    }

    public ConstantList<ViewId> GetDocumentIds()
    {
        Guard.ThrowIf.Disposed(_disposer);

        var builder = new ConstantList<ViewId>.Builder();

        lock (_databaseIdDocuments)
        {
            // The keys are copied into the builder under the lock, so enumeration never overlaps a
            // concurrent add or remove.
            foreach (var key in _viewIdDocuments.Keys)
            {
                builder.Add(key);
            }    
        }

        return builder.ToConstant();
    }

    public void Dispose()
    {
        // Only the disposer is disposed here; the stored documents and their lifetimes are left as
        // they are.
        _disposer.Dispose();
    }
}
