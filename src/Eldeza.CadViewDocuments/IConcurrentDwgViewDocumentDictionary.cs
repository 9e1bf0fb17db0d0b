/*
 * Declares a store of view documents that can be looked up by database id or by view id. Adding
 * takes a factory that builds a document with its lifetime from both ids, and removing by database
 * id hands that object back. The store also reports whether it is empty and lists all view ids.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewDocuments;

internal interface IConcurrentDwgViewDocumentDictionary
{
  bool IsEmpty();

  bool TryAddDocument(
      CadDatabaseId databaseId,
      ViewId documentId,
      Func<CadDatabaseId, ViewId, DwgViewDocumentWithLifetime> documentFactory,
      [MaybeNullWhen(false)] out IDwgViewDocument document);

  bool TryRemoveDocument(CadDatabaseId databaseId, out DwgViewDocumentWithLifetime documentWithLifetime);

  bool TryGetDocument(CadDatabaseId databaseId, [MaybeNullWhen(false)] out IDwgViewDocument document);

  bool ContainsDocument(ViewId viewId);

  bool TryGetDocument(ViewId documentId, [MaybeNullWhen(false)] out IDwgViewDocument document);

  ConstantList<ViewId> GetDocumentIds();
}
