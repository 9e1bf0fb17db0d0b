/*
 * Resolves which stamp, if any, lies under the cursor from a set of drawing entity ids. It returns
 * the stamp's family id, its title block form, and whether any table is placed in that stamp. Each
 * distinct entity id is mapped to an instance id and then to the instance's topmost view
 * representation. A table placed in a stamp is redirected to the representation of the stamp it
 * names, so hovering over a stamp or over one of its tables finds the same stamp. The first entity
 * that leads to a stamp representation with a title block form decides the result.
 */
namespace Eldeza.CadViewDocuments.Stamps;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using static Guard.ThrowIf;

/// <summary>
/// One instance is shared per project lifetime scope, and the class has no fields, so calls share
/// no state.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTablePlacementStampFinder : IConcurrentTablePlacementStampFinder {
    public bool TryFind(
        IConcurrentReadOnlyDwgViewDocumentObjectIdMap objectIdMap,
        IEnumerable<ObjectId> entityIdsUnderCursor,
        [MaybeNullWhen(false)] out TablePlacementStamp stamp
    ) {
        Argument.IsNull(objectIdMap, nameof(objectIdMap));
        Argument.IsNull(entityIdsUnderCursor, nameof(entityIdsUnderCursor));

        // Distinct keeps the first occurrence of each id in its original order, so each entity is
        // looked up once and the earliest qualifying id wins.
        foreach (ObjectId entityId in entityIdsUnderCursor.Distinct()) {
            if (
                TryGetRepresentation(objectIdMap, entityId, out IViewRepresentation? representation)
                && TryGetStampRepresentation(objectIdMap, representation, out IViewRepresentation? stampRepresentation)
                && stampRepresentation is StampViewRepresentation stampViewRepresentation
                && stampViewRepresentation.TryGetTitleBlockForm(out StampTitleBlockForm titleBlockForm)
            ) {
                // The id is taken from the stamp representation, not from the hovered entity, so
                // hovering over a table still reports its owning stamp.
                FamilyId stampId = stampRepresentation.Id.GetFamilyId();
                // HasTable scans every view representation in the map, so its cost grows with the
                // document rather than with the number of ids under the cursor.
                stamp = new(stampId, titleBlockForm, HasTable(objectIdMap.ViewRepresentations, stampId));
                return true;
            }
        }

        stamp = null;
        return false;
    }

    private static bool TryGetRepresentation(
        IConcurrentReadOnlyDwgViewDocumentObjectIdMap objectIdMap,
        ObjectId entityId,
        [MaybeNullWhen(false)] out IViewRepresentation representation
    ) {
        // An entity with no mapped instance id gives no representation, and the caller moves on to
        // the next id.
        if (!objectIdMap.TryGetInstanceId(entityId, out ProductInstanceOrFamilyId instanceId)) {
            representation = null;
            return false;
        }

        // The lookup succeeds only when the map reports this instance's representation as topmost.
        return objectIdMap.TryGetViewRepresentationIfTopmost(instanceId.AsUntyped(), out representation);
    }

    private static bool TryGetStampRepresentation(
        IConcurrentReadOnlyDwgViewDocumentObjectIdMap objectIdMap,
        IViewRepresentation representation,
        [MaybeNullWhen(false)] out IViewRepresentation stampRepresentation
    ) {
        // A table placed in a stamp is replaced by the stamp it names; this fails when the table
        // has no stamp id or that stamp's representation is not topmost.
        if (representation is ITableInStampViewRepresentation tableInStampRepresentation) {
            // The out value is set first because the short-circuit skips the second lookup when
            // TryGetStampId fails, and an out parameter must still be assigned.
            stampRepresentation = null;
            return
                tableInStampRepresentation.TryGetStampId(out FamilyId stampId)
                && objectIdMap.TryGetViewRepresentationIfTopmost(stampId.AsUntyped(), out stampRepresentation);
        }

        // Any other representation passes through unchanged; the caller's StampViewRepresentation
        // check rejects anything that is not a stamp.
        stampRepresentation = representation;
        return true;
    }

    private static bool HasTable(
        IEnumerable<IViewRepresentation> representations,
        FamilyId stampId
    ) {
        // Returns true when at least one table-in-stamp representation names this stamp id, and
        // false for an empty sequence.
        return representations.Any(
            representation =>
                representation is ITableInStampViewRepresentation tableInStampRepresentation
                && tableInStampRepresentation.TryGetStampId(out FamilyId tableStampId)
                && tableStampId.Equals(stampId)
        );
    }
}
