/*
 * Declares a try-get of the CAD database id for a view id.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentViewDatabaseIdProvider {
  bool TryGetDatabaseId(
    ViewId viewId,
    [MaybeNullWhen(false)] out CadDatabaseId databaseId);
}
