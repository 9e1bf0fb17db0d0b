/*
 * Groups replaced old buildings or levels, keeping them in ReplacedOldBuildingOrLevel.Compare
 * order and counting distinct products as each one is inserted. The group also records links to
 * conflicting groups and lists of key placements for conflicting products. CompareLayoutPriority
 * ranks groups using the flag and product count gathered by Add.
 * OrderOldBuildingsAndMarkInternalConflicts may re-sort the buildings by conflict count, and Add's
 * insertion assumes Compare order, so filling the group should come first.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

internal sealed class OldBuildingGroup
{
    private readonly List<ReplacedOldBuildingOrLevel> _oldBuildings = new ();
    private readonly HashSet<OldBuildingGroup> _conflictingGroups = new ();

    private readonly List<IReadOnlyList<(ReplacedOldBuildingOrLevel OldBuilding, TransformationMatrix RequiredPlacement)>>
        _keyPlacementsInConflictingProducts = new ();

    private bool _holdsOwnBuildingBesideNested;
    /// <summary>
    /// Incremented only when neither sorted neighbour of a new building has the same Product
    /// reference. This gives the distinct product count as long as Compare places buildings of one
    /// product next to each other.
    /// </summary>
    private int _productCount;

    internal IReadOnlyList<ReplacedOldBuildingOrLevel> OldBuildings => _oldBuildings;

    internal bool HasInternalConflicts { get; private set; }

    internal IReadOnlyCollection<OldBuildingGroup> ConflictingGroups => _conflictingGroups;

    internal IReadOnlyList<IReadOnlyList<(ReplacedOldBuildingOrLevel OldBuilding, TransformationMatrix RequiredPlacement)>> KeyPlacementsInConflictingProducts =>
        _keyPlacementsInConflictingProducts;

    /// <summary>
    /// True only for a lone building with no conflicting groups and no own-building-beside-nested
    /// flag.
    /// </summary>
    private bool SharesNoProduct =>
        _oldBuildings.Count == 1 &&
        _conflictingGroups.Count == 0 &&
        !_holdsOwnBuildingBesideNested;

    /// <summary>
    /// Groups that share no product sort last, and groups with the own-building-beside-nested flag
    /// sort first. Ties are then broken by product count, highest first, and finally by each
    /// group's first building. Both groups must be non-empty, or indexing element zero throws.
    /// </summary>
    internal static int CompareLayoutPriority(OldBuildingGroup left, OldBuildingGroup right)
    {
        Guard.ThrowIf.Argument.IsNull(left, nameof(left));
        Guard.ThrowIf.Argument.IsNull(right, nameof(right));

        if (left.SharesNoProduct != right.SharesNoProduct) return left.SharesNoProduct ? 1 : -1;
        if (left._holdsOwnBuildingBesideNested != right._holdsOwnBuildingBesideNested)
            return left._holdsOwnBuildingBesideNested ? -1 : 1;
        // The operands are swapped to sort in descending order: left with 3 products and right
        // with 1 gives 1.CompareTo(3) = -1, so left comes first.
        if (left._productCount != right._productCount) return right._productCount.CompareTo(left._productCount);
        return ReplacedOldBuildingOrLevel.Compare(left._oldBuildings[0], right._oldBuildings[0]);
    }

    internal void Add(ReplacedOldBuildingOrLevel oldBuilding, bool holdsOwnBuildingBesideNested)
    {
        Guard.ThrowIf.Argument.IsNull(oldBuilding, nameof(oldBuilding));

        // Insertion step that scans back from the end, using a strict > 0 test. Buildings that
        // compare equal are placed after the existing ones.
        var insertionIndex = _oldBuildings.Count;
        while (insertionIndex > 0 &&
               ReplacedOldBuildingOrLevel.Compare(_oldBuildings[insertionIndex - 1], oldBuilding) > 0)
        {
            insertionIndex--;
        }

        // For example, with [A(P1), B(P2)] and a new C(P1) that sorts between them, A is C's left
        // neighbour and shares P1, so the count stays unchanged.
        var sharesProductWithLeftNeighbor = insertionIndex > 0 &&
                                            ReferenceEquals(_oldBuildings[insertionIndex - 1].Product, oldBuilding.Product);
        var sharesProductWithRightNeighbor = insertionIndex < _oldBuildings.Count &&
                                             ReferenceEquals(_oldBuildings[insertionIndex].Product, oldBuilding.Product);
        if (!sharesProductWithLeftNeighbor && !sharesProductWithRightNeighbor) _productCount++;

        _oldBuildings.Insert(insertionIndex, oldBuilding);
        // Once set by any added building, the flag stays set.
        _holdsOwnBuildingBesideNested |= holdsOwnBuildingBesideNested;
    }

    internal void AddConflictingGroup(OldBuildingGroup group)
    {
        Guard.ThrowIf.Argument.IsNull(group, nameof(group));

        // OldBuildingGroup does not override equality, so the set ignores repeats of the same
        // instance.
        _conflictingGroups.Add(group);
    }

    internal void AddPlacementsInConflictingProduct(
        IReadOnlyList<(ReplacedOldBuildingOrLevel OldBuilding, TransformationMatrix RequiredPlacement)> placements)
    {
        Guard.ThrowIf.Argument.IsNull(placements, nameof(placements));

        _keyPlacementsInConflictingProducts.Add(placements);
    }

    internal void OrderOldBuildingsAndMarkInternalConflicts(
        Dictionary<ReplacedOldBuildingOrLevel, int> internalConflictCountByOldBuilding)
    {
        Guard.ThrowIf.Argument.IsNull(internalConflictCountByOldBuilding, nameof(internalConflictCountByOldBuilding));

        // Any key counts as a conflict, even one whose value is zero.
        HasInternalConflicts = ContainsAnyOf(internalConflictCountByOldBuilding);
        if (!HasInternalConflicts) return;

        // Buildings without an entry count as 0, so they sort before conflicting ones. Equal
        // counts fall back to Compare order.
        _oldBuildings.Sort((left, right) =>
        {
            var compared = internalConflictCountByOldBuilding.GetValueOrDefault(left)
                .CompareTo(internalConflictCountByOldBuilding.GetValueOrDefault(right));
            return compared == 0 ? ReplacedOldBuildingOrLevel.Compare(left, right) : compared;
        });
    }

    private bool ContainsAnyOf(
        Dictionary<ReplacedOldBuildingOrLevel, int> internalConflictCountByOldBuilding)
    {
        foreach (var oldBuilding in _oldBuildings)
        {
            if (internalConflictCountByOldBuilding.ContainsKey(oldBuilding)) return true;
        }

        return false;
    }
}
