/*
 * Groups old buildings whose placements coincide across proposed products, then orders the groups
 * for layout, separately for each name key index. Group first makes every old building its own
 * union-find set. For each product it then gathers the placements of the product's own old
 * buildings and of those in nested products, expressed in the product's frame, and caches each
 * product's list. Within a product, placements with the same name key index are split into parts,
 * and coinciding ones are joined into one set; each such bucket is kept in _comparedPlacements.
 * OrderGroups turns the sets into OldBuildingGroup objects, replays the kept buckets to register
 * conflicts and count internal conflicts, and orders each name's groups.
 */
using Eldeza.Functional.Collections.LinkedGroups;
using Eldeza.Geometry;
using Eldeza.Utils;
using Prisarix.Collections.Enumerators.Mapped;
using Prisarix.Collections.WriteProtected.Rented;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Functional.None;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

/// <summary>
/// Instances exist only inside Group and hold state for that one call. The product pass fills the
/// fields, and OrderGroups reads them afterwards.
/// </summary>
internal sealed class OldBuildingGrouping
{
    /// <summary>
    /// Maps an old building to its position in the outer input list. Its keys are also the set of
    /// known old buildings: StartCollection ignores any old building that is not a key here.
    /// </summary>
    private readonly Dictionary<ReplacedOldBuildingOrLevel, int> _nameKeyIndexByOldBuilding = [];

    /// <summary>
    /// Union-find parent links. A group leader maps to itself, and every other old building maps to
    /// a building that is closer to its leader.
    /// </summary>
    private readonly Dictionary<ReplacedOldBuildingOrLevel, ReplacedOldBuildingOrLevel> _linkedOldBuildingByOldBuilding = [];

    //All placements compared in a containing product.
    private readonly Dictionary<ProposedProduct, List<(ReplacedOldBuildingOrLevel OldBuilding, TransformationMatrix Placement)>> _placementsByContainingProduct = [];

    //Placements in containing products which are not in a single group.
    private readonly List<KeyPlacementsInProduct> _comparedPlacements = [];

    //Buildings that are placed besides nested products.
    private readonly HashSet<ReplacedOldBuildingOrLevel> _ownBuildingsBesideNested = [];

    /// <summary>
    /// Every old building starts as a one-member set. Dictionary.Add throws if the same old
    /// building appears twice in the input, even under two different name key indices.
    /// </summary>
    private OldBuildingGrouping(ReadOnlyList<IReadOnlyList<ReplacedOldBuildingOrLevel>> oldBuildingsByNameKeyIndex)
    {
        for (int i = 0; i < oldBuildingsByNameKeyIndex.Count; i++)
            foreach (ReplacedOldBuildingOrLevel oldBuilding in oldBuildingsByNameKeyIndex[i].ToReadOnly())
            {
                // The index i is the name key index. OrderGroups later relies on this same outer
                // order to build its result list.
                _nameKeyIndexByOldBuilding.Add(oldBuilding, i);
                _linkedOldBuildingByOldBuilding.Add(oldBuilding, oldBuilding);
            }
    }

    //If oldBuildingsByNameKeyIndex are empty, returned list will also be empty.
    internal static List<List<OldBuildingGroup>> Group(ReadOnlyList<ProposedProduct> products, ReadOnlyList<IReadOnlyList<ReplacedOldBuildingOrLevel>> oldBuildingsByNameKeyIndex)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));
        Guard.ThrowIf.Argument.IsStructNotInitialized(oldBuildingsByNameKeyIndex.IsValid, nameof(oldBuildingsByNameKeyIndex));

        // All products are compared before any group is built, because OrderGroups needs the
        // finished union-find links and the full list of compared buckets.
        OldBuildingGrouping result = new(oldBuildingsByNameKeyIndex);
        foreach (ProposedProduct product in products)
            result.CompareInContainingProduct(product);
        // The result has one list per name key index, in input order, so result[i] holds the
        // groups for oldBuildingsByNameKeyIndex[i].
        return result.OrderGroups(oldBuildingsByNameKeyIndex);
    }

    private void CompareInContainingProduct(ProposedProduct containingProduct)
    {
        // Even when this returns fewer than two placements, the list is already cached, so a later
        // product that nests this one reuses it.
        List<(ReplacedOldBuildingOrLevel OldBuilding, TransformationMatrix Placement)> placements = CollectPlacements(containingProduct);
        if (placements.Count < 2)    //There is nothing to compare.
            return;

        //Take only key placements and split them by old buildings names.
        Dictionary<int, List<(ReplacedOldBuildingOrLevel OldBuilding, TransformationMatrix Placement)>> keyPlacementsByOldBuildingNameKeyIndex = [];
        foreach ((ReplacedOldBuildingOrLevel oldBuilding, TransformationMatrix placement) in placements)
        {
            // This lookup always succeeds, because StartCollection only adds old buildings that
            // the constructor registered.
            int oldBuildingNameKeyIndex = _nameKeyIndexByOldBuilding[oldBuilding];
            if (!keyPlacementsByOldBuildingNameKeyIndex.TryGetValue(oldBuildingNameKeyIndex, out List<(ReplacedOldBuildingOrLevel, TransformationMatrix)>? placementsWithSameName))
            {
                placementsWithSameName = [];
                keyPlacementsByOldBuildingNameKeyIndex.Add(oldBuildingNameKeyIndex, placementsWithSameName);
            }
            placementsWithSameName.Add((oldBuilding, placement));
        }

        //Compare placements of same name.
        foreach (List<(ReplacedOldBuildingOrLevel, TransformationMatrix)> keyPlacements in keyPlacementsByOldBuildingNameKeyIndex.Values)
            if (keyPlacements.Count >= 2)   //If there is only one key placement, there is nothing to compare.
            {
                // This call must run while the bucket is being handled, because OrderGroups reads
                // _ownBuildingsBesideNested when it adds old buildings to groups.
                MarkOwnBuildingsBesideNested(containingProduct, keyPlacements);
                // The bucket is split into parts before joining. The bucket is kept, with its
                // parts, so that RegisterConflictsAndCountInternal can replay it after the groups
                // exist.
                KeyPlacementsInProduct comparedPlacements = new(keyPlacements);
                JoinCoincidingIntoGroups(comparedPlacements);
                _comparedPlacements.Add(comparedPlacements);
            }
    }

    /// <summary>
    /// Marks old buildings that belong to the containing product itself, but only when at least one
    /// placement in the same bucket came from a nested product. If every placement in the bucket is
    /// the product's own, nothing is marked.
    /// </summary>
    private void MarkOwnBuildingsBesideNested(ProposedProduct containingProduct, ReadOnlyList<(ReplacedOldBuildingOrLevel OldBuilding, TransformationMatrix Placement)> keyPlacements)
    {
        //Check if there are other than own buildings.
        bool hasOtherBuildings = false;
        foreach ((ReplacedOldBuildingOrLevel oldBuilding, _) in keyPlacements)
            if (oldBuilding.Product != containingProduct)
            {
                hasOtherBuildings = true;
                break;
            }
        if (!hasOtherBuildings)
            return;

        //Mark own buildings.
        foreach ((ReplacedOldBuildingOrLevel oldBuilding, _) in keyPlacements)
            if (oldBuilding.Product == containingProduct)
                _ownBuildingsBesideNested.Add(oldBuilding);
    }

    /// <summary>
    /// Joins the union-find sets of placements that coincide within one bucket. A part flagged
    /// AllCoincide is joined in a linear pass to its first member. Any other part is compared pair
    /// by pair with PlacementComparison.Coincide, which takes n·(n−1)/2 comparisons; a part of 4
    /// needs 6.
    /// </summary>
    private void JoinCoincidingIntoGroups(KeyPlacementsInProduct comparedPlacements)
    {
        List<(ReplacedOldBuildingOrLevel OldBuilding, TransformationMatrix Placement)> placements = comparedPlacements.Placements;
        foreach (PlacementParts.Part part in comparedPlacements.Parts)
        {
            ArraySegment<int> placementIndices = part.PlacementIndices;
            // In the AllCoincide branch, i = 0 joins the first building with itself. JoinGroups
            // sees the same leader for both and changes nothing.
            ReplacedOldBuildingOrLevel firstOldBuilding = placements[placementIndices[0]].OldBuilding;

            //If there is only one placement in the part, it will be just processed with itself. 
            for (int i = 0; i < placementIndices.Count; i++)
            {
                //If all placements in the part coincide, they can be just joined with each other.
                if (part.AllCoincide)
                    JoinGroups(firstOldBuilding, placements[placementIndices[i]].OldBuilding);
                else  //If it is not all, they have to be compared pair-wise.
                    for (int j = i + 1; j < placementIndices.Count; j++)
                    {
                        (ReplacedOldBuildingOrLevel oldBuilding, TransformationMatrix placement) = placements[placementIndices[i]];
                        (ReplacedOldBuildingOrLevel otherOldBuilding, TransformationMatrix otherPlacement) = placements[placementIndices[j]];
                        // Joining is transitive through the union-find. If A coincides with B and
                        // B with C, all three end up in one set even when A and C do not coincide.
                        if (PlacementComparison.Coincide(placement, otherPlacement))
                            JoinGroups(oldBuilding, otherOldBuilding);
                    }
            }
        }
    }

    /// <summary>
    /// Walks the nesting tree depth-first with an explicit stack instead of recursion. When a
    /// product's nested products are exhausted, the product is popped, its list is cached, and the
    /// list is appended, transformed, to its parent's list. A product that is already cached, or
    /// that has a root insertion error, is not walked again.
    /// </summary>
    private List<(ReplacedOldBuildingOrLevel OldBuilding, TransformationMatrix Placement)> CollectPlacements(ProposedProduct product)
    {
        if (TryGetCollectedPlacements(product, out List<(ReplacedOldBuildingOrLevel OldBuilding, TransformationMatrix Placement)>? placements))
            return placements;

        //There are cycles possible in nested products, so prevent infinite loops.
        Stack<ProductBeingCollected> productsBeingCollected = [];

        // Runs when a product is finished. After the pop, the top of the stack is the parent, and
        // its CurrentNestedInsertion is still the insertion that led to this product. That
        // insertion's placement is used to move the child's placements into the parent's frame.
        void AddCollected(ProductBeingCollected productBeingCollected, List<(ReplacedOldBuildingOrLevel OldBuilding, TransformationMatrix Placement)> placements)
        {
            _placementsByContainingProduct.Add(productBeingCollected.Product, placements);
            // For the root product the stack is empty after the pop, so nothing is forwarded.
            if (productsBeingCollected.TryPeek(out ProductBeingCollected? containingProductBeingCollected))
                containingProductBeingCollected.AddNestedPlacements(containingProductBeingCollected.CurrentNestedInsertion, placements.ToReadOnly());
        }

        // The root is pushed first and is therefore popped last.
        productsBeingCollected.Push(StartCollection(product));
        while (productsBeingCollected.TryPeek(out ProductBeingCollected? productBeingCollected))
            if (productBeingCollected.TryTakeNextNestedProduct(out ProposedProductInsertion? nested))
            {
                //If a nested product already added to topmost one, it will be skipped.
                if (!IsInCollection(productsBeingCollected, nested.Product))
                    if (TryGetCollectedPlacements(nested.Product, out List<(ReplacedOldBuildingOrLevel, TransformationMatrix)>? nestedPlacements))
                        productBeingCollected.AddNestedPlacements(nested, nestedPlacements.ToReadOnly());
                    else
                        productsBeingCollected.Push(StartCollection(nested.Product));
            }
            else
            {
                // Popping before calling AddCollected is needed, because AddCollected peeks at the
                // stack to find the parent.
                productsBeingCollected.Pop();
                // The out variable is reused here. After the loop it holds the list of the last
                // product popped, which is the root.
                placements = productBeingCollected.Placements;
                AddCollected(productBeingCollected, placements);
            }

        return placements;
    }

    /// <summary>
    /// Returns the cached list for a product if there is one. A product with a root insertion error
    /// gets an empty list, which is cached and returned as found. Only a false result makes the
    /// caller walk the product.
    /// </summary>
    private bool TryGetCollectedPlacements(ProposedProduct product, [NotNullWhen(true)] out List<(ReplacedOldBuildingOrLevel OldBuilding, TransformationMatrix Placement)>? placements)
    {
        if (_placementsByContainingProduct.TryGetValue(product, out placements))
            return true;

        //If there is no root for inserting the product, the product will neither be embedded nor inserted.
        if (product.HasRootConstructionInsertionError)
        {
            // This empty list is cached as well, so every parent that nests this product adds
            // nothing from it.
            placements = [];
            _placementsByContainingProduct.Add(product, placements);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Seeds a product's list with its own known old buildings at their own placements. Nested
    /// placements are appended later through AddNestedPlacements.
    /// </summary>
    private ProductBeingCollected StartCollection(ProposedProduct product)
    {
        ProductBeingCollected productBeingCollected = new(product);
        foreach (ReplacedOldBuildingOrLevel oldBuilding in product.OldBuildings.ToReadOnly())
            if (_nameKeyIndexByOldBuilding.ContainsKey(oldBuilding))
                productBeingCollected.Placements.Add((oldBuilding, oldBuilding.Placement));
        return productBeingCollected;
    }

    /// <summary>
    /// Scans the whole stack, which holds the current chain from the root down. A nested product
    /// found here closes a cycle, so the caller skips it.
    /// </summary>
    private static bool IsInCollection(Stack<ProductBeingCollected> productsBeingCollected, ProposedProduct product)
    {
        foreach (ProductBeingCollected productBeingCollected in productsBeingCollected)
            if (productBeingCollected.Product == product)
                return true;
        return false;
    }

    /// <summary>
    /// Finds the set leader by following links, then points each building on the walked path
    /// straight at the leader. For a→b→c→c the leader is c; a is relinked to c, and the loop stops
    /// at b, which already points to c.
    /// </summary>
    private ReplacedOldBuildingOrLevel FindGroupLeader(ReplacedOldBuildingOrLevel oldBuilding)
    {
        ReplacedOldBuildingOrLevel result = oldBuilding;
        while (_linkedOldBuildingByOldBuilding[result] != result)
            result = _linkedOldBuildingByOldBuilding[result];
        while (_linkedOldBuildingByOldBuilding[oldBuilding] != result)
        {
            ReplacedOldBuildingOrLevel nextOldBuilding = _linkedOldBuildingByOldBuilding[oldBuilding];
            _linkedOldBuildingByOldBuilding[oldBuilding] = result;
            oldBuilding = nextOldBuilding;
        }
        return result;
    }

    private void JoinGroups(ReplacedOldBuildingOrLevel oldBuilding, ReplacedOldBuildingOrLevel otherOldBuilding)
    {
        ReplacedOldBuildingOrLevel groupLeader = FindGroupLeader(oldBuilding);
        // Both leaders are found before relinking. The other building's leader is attached under
        // the first building's leader, and nothing happens if they are already one set.
        ReplacedOldBuildingOrLevel otherGroupLeader = FindGroupLeader(otherOldBuilding);
        if (groupLeader != otherGroupLeader)
            _linkedOldBuildingByOldBuilding[otherGroupLeader] = groupLeader;
    }

    /// <summary>
    /// Builds OldBuildingGroup objects for each name key index. Groups appear in the order their
    /// first member appears in the input list, and old buildings are added in input order.
    /// Conflicts are then registered across all buckets, and finally each name's groups are ordered
    /// and told their internal conflict counts.
    /// </summary>
    private List<List<OldBuildingGroup>> OrderGroups(ReadOnlyList<IReadOnlyList<ReplacedOldBuildingOrLevel>> oldBuildingsByNameKeyIndex)
    {
        List<List<OldBuildingGroup>> groupsByNameKeyIndex = new(oldBuildingsByNameKeyIndex.Count);
        Dictionary<ReplacedOldBuildingOrLevel, OldBuildingGroup> groupByOldBuilding = [];
        foreach (IReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildingsWithSameName in oldBuildingsByNameKeyIndex)
        {
            //Split old buildings into groups.
            List<OldBuildingGroup> groupsWithSameName = [];
            // Scoped to one name key index. A set never mixes name key indices, because joins only
            // happen inside a bucket of a single index.
            Dictionary<ReplacedOldBuildingOrLevel, OldBuildingGroup> groupByLeader = [];
            foreach (ReplacedOldBuildingOrLevel oldBuilding in oldBuildingsWithSameName.ToReadOnly())
            {
                // Path compression here also shortens the links used by later lookups.
                ReplacedOldBuildingOrLevel groupLeader = FindGroupLeader(oldBuilding);
                if (!groupByLeader.TryGetValue(groupLeader, out OldBuildingGroup? group))
                {
                    group = new();
                    groupByLeader.Add(groupLeader, group);
                    groupsWithSameName.Add(group);
                }
                // The second argument records whether this old building was marked by
                // MarkOwnBuildingsBesideNested in any product.
                group.Add(oldBuilding, _ownBuildingsBesideNested.Contains(oldBuilding));
                groupByOldBuilding.Add(oldBuilding, group);
            }
            groupsByNameKeyIndex.Add(groupsWithSameName);
        }

        // Conflicts must be registered before OrderForLayout, because the ordering reads each
        // group's ConflictingGroups.
        Dictionary<ReplacedOldBuildingOrLevel, int> internalConflictCountByOldBuilding = RegisterConflictsAndCountInternal(groupByOldBuilding.ToReadOnly());

        List<List<OldBuildingGroup>> result = new(groupsByNameKeyIndex.Count);
        foreach (List<OldBuildingGroup> groups in groupsByNameKeyIndex)
        {
            // OrderForLayout sorts the list it receives in place and returns a new list in layout
            // order.
            List<OldBuildingGroup> orderedGroups = OrderForLayout(groups);
            foreach (OldBuildingGroup group in orderedGroups)
                group.OrderOldBuildingsAndMarkInternalConflicts(internalConflictCountByOldBuilding);
            result.Add(orderedGroups);
        }

        return result;
    }

    /// <summary>
    /// Replays every kept bucket against the final groups. Groups that share a bucket are
    /// registered as conflicting. Within a single group, pairs of distinct old buildings whose
    /// placements do not coincide are counted per building, and each unordered pair is counted at
    /// most once over all buckets.
    /// </summary>
    private Dictionary<ReplacedOldBuildingOrLevel, int> RegisterConflictsAndCountInternal(ReadOnlyDictionary<ReplacedOldBuildingOrLevel, OldBuildingGroup> groupByOldBuilding)
    {
        Dictionary<ReplacedOldBuildingOrLevel, int> internalConflictCountByOldBuilding = [];

        //For counting conflicts between own buildings inside each other.
        HashSet<(ReplacedOldBuildingOrLevel OldBuilding, ReplacedOldBuildingOrLevel OtherOldBuilding)> countedPairs = [];

        //Reusable collections, not to drain memory.
        List<OldBuildingGroup> groupsInProduct = [];
        // Both reusable collections are cleared at the start of each SplitByGroups call, so
        // nothing carries over from the previous bucket.
        Dictionary<OldBuildingGroup, GroupPlacementsInProduct> placementsByGroup = [];

        foreach (KeyPlacementsInProduct comparedPlacements in _comparedPlacements)
        {
            // Every old building in a bucket is found in groupByOldBuilding, since buckets only
            // contain registered old buildings.
            SplitByGroups(comparedPlacements, groupByOldBuilding, groupsInProduct, placementsByGroup);
            // Groups in one bucket always share a name key index. This keeps ConflictingGroups
            // inside one name's list, as OrderForLayout expects.
            RegisterConflictsBetweenGroups(comparedPlacements, groupsInProduct.ToReadOnly());

            //Count internal conflicts between own buildings locations inside other ones, unless all coincides.
            foreach (GroupPlacementsInProduct part in placementsByGroup.Values)
                if (!part.AllCoincide)
                    CountInternalConflicts(comparedPlacements.Placements.ToReadOnly(), part.PlacementIndices.ToReadOnly(), internalConflictCountByOldBuilding, countedPairs);
        }

        // Old buildings with no counted pair have no entry here at all, rather than a zero.
        return internalConflictCountByOldBuilding;
    }

    /// <summary>
    /// Fills groupsInProduct with the distinct groups of a bucket, in order of first appearance
    /// across its parts. For each group it also collects the bucket positions of its placements and
    /// notes whether they came from more than one part.
    /// </summary>
    private static void SplitByGroups(KeyPlacementsInProduct comparedPlacements, ReadOnlyDictionary<ReplacedOldBuildingOrLevel, OldBuildingGroup> groupByOldBuilding,
                                      List<OldBuildingGroup> groupsInProduct, Dictionary<OldBuildingGroup, GroupPlacementsInProduct> placementsByGroup)
    {
        groupsInProduct.Clear();
        placementsByGroup.Clear();
        foreach (PlacementParts.Part part in comparedPlacements.Parts)
            foreach (int position in part.PlacementIndices)
            {
                // Positions index into comparedPlacements.Placements, because the parts were split
                // from the matrices in that same order.
                OldBuildingGroup group = groupByOldBuilding[comparedPlacements.Placements[position].OldBuilding];
                if (!placementsByGroup.TryGetValue(group, out GroupPlacementsInProduct? placements))
                {
                    // The part where a group first appears is fixed here. The Add that follows
                    // with the same part leaves the several-parts flag false.
                    placements = new(part);
                    placementsByGroup.Add(group, placements);
                    groupsInProduct.Add(group);
                }
                placements.Add(position, part);
            }
    }

    /// <summary>
    /// With only one group in a bucket, nothing is registered. With two or more, each group
    /// receives all placements of the bucket, and every pair of groups is linked both ways.
    /// </summary>
    private static void RegisterConflictsBetweenGroups(KeyPlacementsInProduct comparedPlacements, ReadOnlyList<OldBuildingGroup> groupsInProduct)
    {
        //If all placements in the product coincide, there are no conflicts.
        if (groupsInProduct.Count > 1)
        {
            //Register strong conflicts with other placements in the product.
            foreach (OldBuildingGroup group in groupsInProduct)
                group.AddPlacementsInConflictingProduct(comparedPlacements.Placements);

            //Register strong conflicts between groups in the product.
            for (int i = 0; i < groupsInProduct.Count; i++)
                for (int j = i + 1; j < groupsInProduct.Count; j++)
                {
                    // Both directions are added, so the conflict relation stays symmetric. A
                    // bucket with 3 groups adds 3 pairs, that is 6 links.
                    groupsInProduct[i].AddConflictingGroup(groupsInProduct[j]);
                    groupsInProduct[j].AddConflictingGroup(groupsInProduct[i]);
                }
        }
    }

    /// <summary>
    /// Counts, for one group's positions in one bucket, the pairs of distinct old buildings whose
    /// placements do not coincide.
    /// </summary>
    private static void CountInternalConflicts(ReadOnlyList<(ReplacedOldBuildingOrLevel OldBuilding, TransformationMatrix Placement)> placements, ReadOnlyList<int> positions,
                                               Dictionary<ReplacedOldBuildingOrLevel, int> internalConflictCountByOldBuilding,
                                               HashSet<(ReplacedOldBuildingOrLevel OlBuilding, ReplacedOldBuildingOrLevel OtherOldBuilding)> countedPairs)
    {
        // The same old building can occupy two positions, for example when it is reached through
        // two nested insertions. Such a pair is skipped by the inequality check.
        for (int i = 0; i < positions.Count; i++)
        {
            (ReplacedOldBuildingOrLevel oldBuilding, TransformationMatrix placement) = placements[positions[i]];
            // Both orders of the pair are added to countedPairs together. So if the first Add
            // succeeds the second also succeeds, and a pair counted in an earlier bucket is never
            // counted again. With A, B and C all mutually non-coinciding, each ends at 2.
            for (int j = i + 1; j < positions.Count; j++)
            {
                (ReplacedOldBuildingOrLevel otherOldBuilding, TransformationMatrix otherPlacement) = placements[positions[j]];
                //If own building is not another old building, but they are not coincide...
                if (oldBuilding != otherOldBuilding && !PlacementComparison.Coincide(placement, otherPlacement)
                    //...and if yet another pair of the same old buildings hasn't already been counted...
                    && countedPairs.Add((oldBuilding, otherOldBuilding)) && countedPairs.Add((otherOldBuilding, oldBuilding)))
                {
                    //...count the pair.
                    internalConflictCountByOldBuilding[oldBuilding] = internalConflictCountByOldBuilding.GetValueOrDefault(oldBuilding) + 1;
                    internalConflictCountByOldBuilding[otherOldBuilding] = internalConflictCountByOldBuilding.GetValueOrDefault(otherOldBuilding) + 1;
                }
            }
        }
    }

    /// <summary>
    /// Sorts by layout priority, gives each group its sorted position as an id, and then lets
    /// AdjacentFirstOrder pick positions one at a time. After each pick, the picked group's
    /// conflicting groups are marked adjacent, so that later choices can take them into account.
    /// </summary>
    private static List<OldBuildingGroup> OrderForLayout(List<OldBuildingGroup> groups)
    {
        groups.Sort(OldBuildingGroup.CompareLayoutPriority);

        // Every conflicting group is found here, because conflicts are only ever registered
        // between groups of the same name key index.
        Dictionary<OldBuildingGroup, int> groupStateIdByGroup = new(groups.Count);
        for (int i = 0; i < groups.Count; i++)
            groupStateIdByGroup.Add(groups[i], i);

        List<OldBuildingGroup> result = new(groups.Count);
        AdjacentFirstOrder order = new(groups.Count);
        while (order.TryTakeNext(out int position))
        {
            OldBuildingGroup group = groups[position];
            foreach (OldBuildingGroup conflictingGroup in group.ConflictingGroups)
                order.MarkAdjacent(groupStateIdByGroup[conflictingGroup]);
            result.Add(group);
        }

        return result;
    }

    /// <summary>
    /// Holds the state of one product on the collection stack: its growing placement list, and a
    /// cursor over its defining nested insertions.
    /// </summary>
    private sealed class ProductBeingCollected
    {
        /// <summary>
        /// Holds own placements first, then the placements of each nested product in the order
        /// those products finish. Once popped, the same list object is cached and shared with every
        /// parent that nests this product.
        /// </summary>
        internal List<(ReplacedOldBuildingOrLevel, TransformationMatrix)> Placements { get; } = [];

        private int _nextNestedProductPosition = 0;

        internal ProductBeingCollected(ProposedProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            Product = product;
        }

        internal ProposedProduct Product { get; }
        internal ProposedProductInsertion? CurrentNestedInsertion { get; private set; }

        /// <summary>
        /// Advances the cursor past nested insertions whose product has an existing root; such
        /// products contribute nothing. On success it sets CurrentNestedInsertion to the returned
        /// insertion, and on exhaustion it clears it.
        /// </summary>
        internal bool TryTakeNextNestedProduct([NotNullWhen(true)] out ProposedProductInsertion? nested)
        {
            while (_nextNestedProductPosition < Product.DefiningNestedInsertions.Count)
            {
                nested = Product.DefiningNestedInsertions[_nextNestedProductPosition];
                ++_nextNestedProductPosition;
                if (!nested.Product.HasExistingRoot)
                {
                    CurrentNestedInsertion = nested;
                    return true;
                }
            }
            nested = null;
            // Clearing here is safe: once this returns false the product is popped, and
            // AddCollected only reads the parent's CurrentNestedInsertion, which is still set.
            CurrentNestedInsertion = null;
            return false;
        }

        internal void AddNestedPlacements(ProposedProductInsertion nested, ReadOnlyList<(ReplacedOldBuildingOrLevel, TransformationMatrix)> nestedPlacements)
        {
            Guard.ThrowIf.Argument.IsNull(nested, nameof(nested));
            Guard.ThrowIf.Argument.IsStructNotInitialized(nestedPlacements.IsValid, nameof(nestedPlacements));

            // The insertion matrix is applied on the left, so a building two levels deep ends up
            // as outer·inner·own placement in the root's frame.
            foreach ((ReplacedOldBuildingOrLevel oldBuilding, TransformationMatrix placement) in nestedPlacements)
                Placements.Add((oldBuilding, nested.Placement * placement));
        }
    }

    /// <summary>
    /// Tracks one group's positions within one bucket. It starts from the part where the group was
    /// first seen and notes whether later positions came from any other part.
    /// </summary>
    private sealed class GroupPlacementsInProduct
    {
        internal List<int> PlacementIndices { get; } = [];

        private readonly PlacementParts.Part _firstPart;
        private bool _isInSeveralParts = false;

        internal GroupPlacementsInProduct(PlacementParts.Part firstPart)
        {
            Guard.ThrowIf.Argument.IsNull(firstPart, nameof(firstPart));
            _firstPart = firstPart;
        }

        /// <summary>
        /// True only when every position came from the first part and that part coincides
        /// throughout. Placements spread over two parts never count as all coinciding.
        /// </summary>
        internal bool AllCoincide => !_isInSeveralParts && _firstPart.AllCoincide;

        internal void Add(int position, PlacementParts.Part part)
        {
            Guard.ThrowIf.Argument.IsNull(part, nameof(part));
            PlacementIndices.Add(position);
            // Parts are compared by reference, so only the same Part object keeps the flag false.
            _isInSeveralParts |= part != _firstPart;
        }
    }

    /// <summary>
    /// Pairs one bucket of key placements with its split into parts. Part indices refer to
    /// positions in Placements.
    /// </summary>
    private sealed class KeyPlacementsInProduct
    {
        internal KeyPlacementsInProduct(List<(ReplacedOldBuildingOrLevel, TransformationMatrix)> placements)
        {
            Guard.ThrowIf.Argument.IsNull(placements, nameof(placements));
            Placements = placements;

            //Split key placements by coincidence types.
            List<TransformationMatrix> placementsForSplit = new(placements.Count);
            // The matrices are copied in list order, so an index returned by PlacementParts.Split
            // addresses the same entry in Placements.
            foreach ((_, TransformationMatrix placement) in placements)
                placementsForSplit.Add(placement);
            Parts = PlacementParts.Split(placementsForSplit.ToReadOnly());
        }

        internal List<(ReplacedOldBuildingOrLevel, TransformationMatrix)> Placements { get; }
        internal List<PlacementParts.Part> Parts { get; }
    }
}
