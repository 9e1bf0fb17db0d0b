using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Finds the stamp of a sheet a table may be placed in among the entities under the cursor.
/// </summary>
internal interface IConcurrentTablePlacementStampFinder
{
    /// <summary>
    /// The first stamp (or the stamp of a table placed in a stamp) among <paramref name="entityIdsUnderCursor"/>; false
    /// when none of them is one.
    /// </summary>
    bool TryFind(IConcurrentReadOnlyDwgViewDocumentObjectIdMap objectIdMap, IEnumerable<ObjectId> entityIdsUnderCursor,
        [MaybeNullWhen(false)] out TablePlacementStamp stamp);
}
