/*
 * Links each product's analyzed old buildings and levels to proposed constructions, as replaced
 * items or as levels queued for an owner. CreateAndAssignToExistingRoots handles every product
 * first. Products without an existing root get old buildings and levels placed relative to each
 * old building. Products with a root are matched against it by its role, and unmatched old
 * buildings are queued, then grouped into new buildings once all products are done.
 * AddOldLevelsToOwners must come afterwards: it adds the levels of rootless products' old
 * buildings to the owner lists filled during the first pass, then hands each owner its levels.
 * Both passes share the queue and the owner map.
 */
#nullable enable

using System;
using System.ComponentModel;
using System.Collections.Generic;
using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

internal sealed class OldBuildingAndLevelAssignment
{
    /// <summary>
    /// The callback is only invoked for a Building root whose product may replace it. It yields the
    /// parent for old buildings that do not sit at the root.
    /// </summary>
    internal OldBuildingAndLevelAssignment(Func<ProposedConstruction, ProposedConstruction> getOrAddSiteAround)
    {
        Guard.ThrowIf.Argument.IsNull(getOrAddSiteAround, nameof(getOrAddSiteAround));
        _getOrAddSiteAround = getOrAddSiteAround;
    }
    
    /// <summary>
    /// Old buildings queued by any product are grouped only after the loop, so that buildings from
    /// different products with the same name key and placement can share one new building.
    /// </summary>
    internal void CreateAndAssignToExistingRoots(ReadOnlyList<ProposedProduct> products)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));

        // Products with a root insertion error and no existing root are skipped entirely, so they
        // get no old buildings at all.
        foreach (var product in products)
            if (product.ExistingRootConstruction is { } rootConstruction)
                AddToExistingRoot(product, rootConstruction);
            else if (!product.HasRootConstructionInsertionError)
                CreateOldBuildingsAndLevels(product);

        // This runs after every product, so the queued old buildings already hold their levels and
        // those levels can be deferred to the new buildings.
        AddToAddedBuildings();
    }
    
    /// <summary>
    /// Expects CreateAndAssignToExistingRoots to have run. Otherwise old buildings have no levels
    /// and the owner map lacks the deferred entries. The map is never cleared, so entries build up
    /// across calls.
    /// </summary>
    internal void AddOldLevelsToOwners(ReadOnlyList<ProposedProduct> products)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));

        // This extends the same map that AddOldLevelLater filled, so an owner reached both ways
        // gets a single combined list.
        CollectOldLevelsOfBuildings(products);
        
        foreach (var (owner, oldLevels) in _oldLevelsByOwner) 
            LevelPlacementMatching.AddOldLevelsToOwner(owner, oldLevels);
    }
    
    /// <summary>
    /// Maps a root construction to the parent that queued old buildings are added under.
    /// </summary>
    private readonly Func<ProposedConstruction, ProposedConstruction> _getOrAddSiteAround;
    /// <summary>
    /// Old buildings that matched no existing construction. They are grouped into new buildings by
    /// AddToAddedBuildings.
    /// </summary>
    private readonly List<OldBuildingToAddToBuildingsParent> _oldBuildingsToAdd = new();
    /// <summary>
    /// Keyed by construction identity as the dictionary compares it. Each list keeps its levels in
    /// the order they were added.
    /// </summary>
    private readonly Dictionary<ProposedConstruction, List<ReplacedOldBuildingOrLevel>> _oldLevelsByOwner = new();
    
    /// <summary>
    /// With no root to match, each level is placed relative to its own old building. Level
    /// placements are therefore building-local, and no owner is recorded here.
    /// </summary>
    private static void CreateOldBuildingsAndLevels(ProposedProduct product)
    {
        var buildings = CreateOldBuildings(product);
        
        foreach (var (oldBuilding, level) in buildings)
            AddOldLevel(oldBuilding, level, oldBuilding.Placement);
    }
    
    private void AddToExistingRoot(ProposedProduct product, ProposedConstruction rootConstruction)
    {
        // Old buildings are created and registered on the product before the role is checked, so
        // an unknown role throws only after that registration.
        var levelsOfOldBuildings = CreateOldBuildings(product);
        var rootRole = rootConstruction.Role;

        switch (rootRole)
        {
            case ConversionRole.Building:
                AddToExistingBuildingRoot(product, rootConstruction, levelsOfOldBuildings);
                break;
            case ConversionRole.Level:
                AddToExistingLevelRoot(product, rootConstruction, levelsOfOldBuildings);
                break;
            case ConversionRole.BuildingsParent:
                AddToExistingBuildingsParentRoot(product, rootConstruction, levelsOfOldBuildings);
                break;
            default:
                throw new InvalidEnumArgumentException(nameof(rootRole), (int)rootRole, typeof(ConversionRole));
        }
    }
    
    /// <summary>
    /// Sorting by name key, then placement, then old building gives the same grouping on every run.
    /// Entries with equal keys become adjacent, and the final tie-breaker fixes the order that the
    /// unstable List.Sort would leave open.
    /// </summary>
    private void AddToAddedBuildings()
    {
        _oldBuildingsToAdd.Sort(static (left, right) => OldBuildingToAddToBuildingsParent.Compare(left, right));

        var addedBuildings = new List<AddedBuilding>();
        
        foreach (var oldBuildingToAdd in _oldBuildingsToAdd)
        {
            // Only the first accepting building is used. Because of the sort order, that is
            // normally the building created for the previous entry with the same key.
            var addedBuilding = FindAcceptingBuilding(addedBuildings, oldBuildingToAdd);

            if (addedBuilding == null)
            {
                addedBuilding = new AddedBuilding(oldBuildingToAdd);
                addedBuildings.Add(addedBuilding);
            }

            addedBuilding.Add(oldBuildingToAdd);

            // The levels were already given placements relative to the old building. Here they are
            // only queued for the new construction.
            foreach (var oldLevel in oldBuildingToAdd.OldBuilding.Levels.ToReadOnly())
                AddOldLevelLater(addedBuilding.Construction, oldLevel);
        }
    }

    /// <summary>
    /// Returns null when the list is empty or when no building accepts the entry.
    /// </summary>
    private static AddedBuilding? FindAcceptingBuilding(ReadOnlyList<AddedBuilding> addedBuildings,
        OldBuildingToAddToBuildingsParent oldBuildingToAdd)
    {
        foreach (var addedBuilding in addedBuildings)
            if (addedBuilding.Accepts(oldBuildingToAdd))
                return addedBuilding;

        return null;
    }
    
    /// <summary>
    /// Products with an existing root are skipped because their levels were already assigned or
    /// deferred during the root matching.
    /// </summary>
    private void CollectOldLevelsOfBuildings(ReadOnlyList<ProposedProduct> products)
    {
        foreach (var product in products)
        {
            if (product.HasExistingRoot)
                continue;

            foreach (var oldBuilding in product.OldBuildings.ToReadOnly())
            {
                var regularOwner = oldBuilding.Construction;
                // Old buildings without a construction, or without levels, add nothing. Several
                // old buildings with the same construction merge into one list.
                if (regularOwner is not { } || oldBuilding.Levels.Count == 0)
                    continue;
                
                if (!_oldLevelsByOwner.TryGetValue(regularOwner, out var oldLevels))
                {
                    oldLevels = new List<ReplacedOldBuildingOrLevel>();
                    _oldLevelsByOwner.Add(regularOwner, oldLevels);
                }
                
                oldLevels.AddRange(oldBuilding.Levels);
            }
        }
    }
    
    /// <summary>
    /// True when the old building's placement in the root is the identity, within the tolerance of
    /// PlacementComparison.Coincide. In other words, it sits exactly on the root building's frame.
    /// </summary>
    private static bool CoincidesWithRootBuilding(ReplacedOldBuildingOrLevel oldBuilding) =>
        PlacementComparison.Coincide(oldBuilding.PlacementInExistingRoot, TransformationMatrix.Identity);
    
    /// <summary>
    /// Gets or creates the owner's list, so the first level for an owner creates the entry.
    /// </summary>
    private void AddOldLevelLater(ProposedConstruction owner, ReplacedOldBuildingOrLevel oldLevel)
    {
        if (!_oldLevelsByOwner.TryGetValue(owner, out var oldLevels))
        {
            oldLevels = new List<ReplacedOldBuildingOrLevel>();
            _oldLevelsByOwner.Add(owner, oldLevels);
        }

        oldLevels.Add(oldLevel);
    }
    
    /// <summary>
    /// Old buildings that become the root itself, plus the levels-without-building entry, are
    /// treated as used. Their levels are placed in the root's frame and deferred to the root.
    /// </summary>
    private void AddToExistingBuildingRoot(ProposedProduct product, ProposedConstruction rootConstruction,
        ReadOnlyList<(ReplacedOldBuildingOrLevel OldBuilding, OldLevelInstance Level)> levelsOfOldBuildings)
    {
        var usedOldBuildingsAsLevels = new HashSet<ReplacedOldBuildingOrLevel>();
        
        foreach (var oldBuilding in product.OldBuildings.ToReadOnly())
        {
            // Levels that have no building attach directly to the root building.
            if (oldBuilding.IsLevelsWithoutBuilding)
            {
                usedOldBuildingsAsLevels.Add(oldBuilding);
                continue;
            }
            
            // A coinciding old building is recorded as replaced by the root. When it does not
            // coincide and the product cannot replace the root, it is neither queued nor recorded.
            if (CoincidesWithRootBuilding(oldBuilding))
            {
                usedOldBuildingsAsLevels.Add(oldBuilding);
                rootConstruction.AddReplacedOldBuildingOrLevel(oldBuilding);
            }
            else if (product.CanReplaceExistingRoot)
            {
                // Queued old buildings end up under the site around the root rather than under the
                // root building itself.
                var siteAround = _getOrAddSiteAround(rootConstruction);
                _oldBuildingsToAdd.Add(new OldBuildingToAddToBuildingsParent(siteAround, oldBuilding));
            }
        }
        
        foreach (var (oldBuilding, level) in levelsOfOldBuildings)
        {
            var buildingForAddLevel = usedOldBuildingsAsLevels.Contains(oldBuilding);
            // For used buildings the frame is the root's placement in the product, so the level
            // placements become root-relative. Other levels stay relative to their own old
            // building and later move with it into a new building.
            var parentFrame = buildingForAddLevel ? product.ExistingRootPlacement : oldBuilding.Placement;

            var createdOldBuilding = AddOldLevel(oldBuilding, level, parentFrame);
            
            if (buildingForAddLevel)
                AddOldLevelLater(rootConstruction, createdOldBuilding);
        }
    }
    
    /// <summary>
    /// Static because nothing is queued. Levels either replace the root level or are only stored on
    /// their old building.
    /// </summary>
    private static void AddToExistingLevelRoot(ProposedProduct product, ProposedConstruction rootLevel,
        ReadOnlyList<(ReplacedOldBuildingOrLevel OldBuilding, OldLevelInstance Level)> levelsOfOldBuildings)
    {
        // Strips the level's placement in its owner from the root's product placement, which gives
        // the owner's frame in product coordinates. If PlacementInOwner is the identity, this
        // frame equals ExistingRootPlacement.
        var placementInOldBuilding = product.ExistingRootPlacement * rootLevel.PlacementInOwner.Inverse();
        var levelPlacement = new LevelPlacement(rootLevel.PlacementInOwner);

        foreach (var (oldBuilding, level) in levelsOfOldBuildings)
        {
            var oldLevel = AddOldLevel(oldBuilding, level, placementInOldBuilding);
            
            // Only levels whose level placement coincides with the root level's own placement in
            // its owner are recorded as replaced by it.
            if (new LevelPlacement(oldLevel.Placement).Coincides(levelPlacement))
                rootLevel.AddReplacedOldBuildingOrLevel(oldLevel);
        }
    }
    
    /// <summary>
    /// An old building at an existing building's product placement replaces that building. Any
    /// other old building is queued for a new building under this root. Levels without a building
    /// are matched separately against the existing constructions.
    /// </summary>
    private void AddToExistingBuildingsParentRoot(ProposedProduct product, ProposedConstruction rootConstruction,
        ReadOnlyList<(ReplacedOldBuildingOrLevel OldBuilding, OldLevelInstance Level)> levelsOfOldBuildings)
    {
        // Gives every construction under the root its product placement, so it can be compared
        // directly with old-building placements, which are also in product coordinates.
        var placementByConstruction = CollectPlacementsInProduct(rootConstruction, product.ExistingRootPlacement);
        var usedBuildingByOldBuilding = new Dictionary<ReplacedOldBuildingOrLevel, ProposedConstruction>();

        foreach (var oldBuilding in product.OldBuildings.ToReadOnly())
        {
            if (oldBuilding.IsLevelsWithoutBuilding)
                continue;
            
            // A match takes the first building whose placement coincides, in dictionary
            // enumeration order.
            var existingBuilding = FindBuildingAt(placementByConstruction, oldBuilding.Placement);
            
            if (existingBuilding == null)
            {
                _oldBuildingsToAdd.Add(new OldBuildingToAddToBuildingsParent(rootConstruction, oldBuilding));
            }
            else
            {
                existingBuilding.AddReplacedOldBuildingOrLevel(oldBuilding);
                usedBuildingByOldBuilding.Add(oldBuilding, existingBuilding);
            }
        }

        // Levels follow their old building's match: into the matched existing building, kept
        // building-relative for queued buildings, or searched for individually when they have no
        // building.
        foreach (var (oldBuilding, level) in levelsOfOldBuildings)
        {
            if (usedBuildingByOldBuilding.TryGetValue(oldBuilding, out var existingBuilding))
            {
                // Expressing the level in the existing building's product frame makes its
                // placement relative to that building.
                var createdOldBuilding = AddOldLevel(oldBuilding, level, placementByConstruction[existingBuilding]);
                AddOldLevelLater(existingBuilding, createdOldBuilding);
            }
            else if (!oldBuilding.IsLevelsWithoutBuilding)
            {
                AddOldLevel(oldBuilding, level, oldBuilding.Placement);
            }
            else
            {
                AddLevelWithoutBuildingToBuildingsParentRoot(product, rootConstruction, placementByConstruction,
                    oldBuilding, level);
            }
        }
    }
    
    /// <summary>
    /// A level without a building either replaces an existing matching construction or, failing
    /// that, is deferred to the root in the root's frame.
    /// </summary>
    private void AddLevelWithoutBuildingToBuildingsParentRoot(ProposedProduct product, ProposedConstruction rootConstruction,
        ReadOnlyDictionary<ProposedConstruction, TransformationMatrix> placementByConstruction,
        ReplacedOldBuildingOrLevel levelsWithoutBuilding, OldLevelInstance level)
    {
        // ownerFrame is only meaningful when a construction is returned. Otherwise it is the
        // identity and is not used.
        var existingLevel = FindExistingLevelAt(placementByConstruction, level.Placement, out var ownerFrame);

        if (existingLevel == null)
        {
            var oldLevel = AddOldLevel(levelsWithoutBuilding, level, product.ExistingRootPlacement);
            AddOldLevelLater(rootConstruction, oldLevel);
            return;
        }

        // Placing the level in the matched construction's owner frame makes it comparable with
        // that construction's own PlacementInOwner.
        var oldLevelInPlace = AddOldLevel(levelsWithoutBuilding, level, ownerFrame);
        existingLevel.AddReplacedOldLevelPlacedLikeLevel(oldLevelInPlace);
    }
    
    /// <summary>
    /// Returns an exact match right away. Otherwise it returns the nearest candidate in plan whose
    /// level placement coincides, or null if none qualifies.
    /// </summary>
    private static ProposedConstruction? FindExistingLevelAt(ReadOnlyDictionary<ProposedConstruction, TransformationMatrix> placementByConstruction,
        TransformationMatrix placementInProduct, out TransformationMatrix ownerFrame)
    {
        ownerFrame = TransformationMatrix.Identity;
        ProposedConstruction? siteByBestPlacement = null;
        TransformationMatrix placementInProductOfSiteByBestPlacement = TransformationMatrix.Identity;
        var squaredDistanceToSiteByBestPlacement = double.PositiveInfinity;

        foreach (var (construction, placementInProductOfConstruction) in placementByConstruction)
        {
            // Only constructions of kind Site are considered as candidates.
            if (construction.Kind != Eldeza.ModelsRepository.BasicData.Constructions.ConstructionKind.Site)
                continue;
            
            // The owner's frame in product coordinates, as derived in AddToExistingLevelRoot.
            var ownerFrameFromLevel = placementInProductOfConstruction * construction.PlacementInOwner.Inverse();
            
            // The target is moved into the candidate's owner frame, so both level placements are
            // compared in the same coordinates.
            var placementInSameFrame = new LevelPlacement(ownerFrameFromLevel.Inverse() * placementInProduct);
            if (!placementInSameFrame.Coincides(new LevelPlacement(construction.PlacementInOwner)))
                continue;
            
            // A full coincidence in product coordinates ends the search, even if a later candidate
            // would be closer.
            if (PlacementComparison.Coincide(placementInProductOfConstruction, placementInProduct))
            {
                ownerFrame = ownerFrameFromLevel;
                return construction;
            }

            // Starting from positive infinity means the first qualifying candidate is always
            // taken, unless its distance is itself infinite.
            var squaredDistance = PlacementComparison.SquaredDistanceInPlanInSquareMeters(placementInProduct, placementInProductOfConstruction);
            var comparison = squaredDistance.CompareTo(squaredDistanceToSiteByBestPlacement);
            
            // Equal distances are resolved by the smaller placement under
            // PlacementComparison.Compare. This keeps the result independent of dictionary order,
            // except when placements are exactly equal.
            if (comparison < 0 || 
                comparison == 0 && PlacementComparison.Compare(placementInProductOfConstruction, placementInProductOfSiteByBestPlacement) < 0)
            {
                siteByBestPlacement = construction;
                placementInProductOfSiteByBestPlacement = placementInProductOfConstruction;
                squaredDistanceToSiteByBestPlacement = squaredDistance;
                ownerFrame = ownerFrameFromLevel;
            }
        }
        
        return siteByBestPlacement;
    }

    /// <summary>
    /// A new building created under a parent for a group of queued old buildings that share a name
    /// key and parent and have coinciding placements.
    /// </summary>
    private sealed class AddedBuilding
    {
        internal AddedBuilding(OldBuildingToAddToBuildingsParent firstOldBuildingToAdd)
        {
            Guard.ThrowIf.Argument.IsNull(firstOldBuildingToAdd, nameof(firstOldBuildingToAdd));
            
            // The new building takes the parent and placement of the first entry, which is the
            // smallest in sort order.
            Construction = ProposedConstruction.NewBuildingIn(firstOldBuildingToAdd.Parent, firstOldBuildingToAdd.PlacementInParent);
            _nameKey = firstOldBuildingToAdd.NameKey;
        }

        internal ProposedConstruction Construction { get; }

        /// <summary>
        /// Before the first Add, the placement list is empty, so any entry with the same name key
        /// and parent is accepted.
        /// </summary>
        internal bool Accepts(OldBuildingToAddToBuildingsParent oldBuildingToAdd)
        {
            Guard.ThrowIf.Argument.IsNull(oldBuildingToAdd, nameof(oldBuildingToAdd));
            
            if (!string.Equals(_nameKey, oldBuildingToAdd.NameKey, StringComparison.Ordinal))
                return false;
            
            if (!Construction.Parent.IsSameConstructionAs(oldBuildingToAdd.Parent))
                return false;

            // A candidate must coincide with every recorded placement, not just one of them. This
            // stops a chain of near placements from drifting.
            foreach (var existingPlacement in _placementsInParent)
                if (!PlacementComparison.Coincide(existingPlacement, oldBuildingToAdd.PlacementInParent))
                    return false;

            return true;
        }

        internal void Add(OldBuildingToAddToBuildingsParent oldBuildingToAdd)
        {
            Guard.ThrowIf.Argument.IsNull(oldBuildingToAdd, nameof(oldBuildingToAdd));
            
            // Only exactly equal placements are skipped. Placements that merely coincide within
            // tolerance are all recorded, which tightens later Accepts checks.
            if (!ContainsExactly(oldBuildingToAdd.PlacementInParent))
                _placementsInParent.Add(oldBuildingToAdd.PlacementInParent);
            
            Construction.AddReplacedOldBuildingOrLevel(oldBuildingToAdd.OldBuilding);
        }

        private bool ContainsExactly(TransformationMatrix placement)
        {
            foreach (var placementInParent in _placementsInParent)
                if (PlacementComparison.Compare(placementInParent, placement) == 0)
                    return true;
            
            return false;
        }

        private readonly string _nameKey;
        private readonly List<TransformationMatrix> _placementsInParent = new();
    }

    /// <summary>
    /// An old building queued to become, or to join, a new building under Parent.
    /// </summary>
    private sealed class OldBuildingToAddToBuildingsParent
    {
        internal OldBuildingToAddToBuildingsParent(ProposedConstruction parent, ReplacedOldBuildingOrLevel oldBuilding)
        {
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(oldBuilding, nameof(oldBuilding));
            Parent = parent;
            OldBuilding = oldBuilding;
            
            // The placement is always taken relative to the existing root, whichever parent was
            // passed in.
            PlacementInParent = oldBuilding.PlacementInExistingRoot;
            NameKey = ConstructionNameKeys.ToNameKey(oldBuilding.Name);
        }
        
        internal ProposedConstruction Parent { get; }

        internal ReplacedOldBuildingOrLevel OldBuilding { get; }
        internal TransformationMatrix PlacementInParent { get; }
        internal string NameKey { get; }

        /// <summary>
        /// Orders by ordinal name key, then placement, then old building. The sort in
        /// AddToAddedBuildings relies on this to put groupable entries next to each other.
        /// </summary>
        internal static int Compare(OldBuildingToAddToBuildingsParent oldBuildingToAdd, OldBuildingToAddToBuildingsParent otherOldBuildingToAdd)
        {
            Guard.ThrowIf.Argument.IsNull(oldBuildingToAdd, nameof(oldBuildingToAdd));
            Guard.ThrowIf.Argument.IsNull(otherOldBuildingToAdd, nameof(otherOldBuildingToAdd));
            
            var compareByName = string.CompareOrdinal(oldBuildingToAdd.NameKey, otherOldBuildingToAdd.NameKey);
            if (compareByName != 0)
                return compareByName;
            
            var comparisonByPlacements = PlacementComparison.Compare(oldBuildingToAdd.PlacementInParent, otherOldBuildingToAdd.PlacementInParent);
            return comparisonByPlacements != 0
                ? comparisonByPlacements
                : ReplacedOldBuildingOrLevel.Compare(oldBuildingToAdd.OldBuilding, otherOldBuildingToAdd.OldBuilding);
        }
    }
    
    /// <summary>
    /// Registers one replaced old building per analyzed building on the product. It pairs each
    /// analyzed level with its owning old building, in level order, without adding the levels yet.
    /// </summary>
    private static List<(ReplacedOldBuildingOrLevel, OldLevelInstance)> CreateOldBuildings(ProposedProduct product)
    {
        var analyzed = product.AnalyzedProduct;
        var buildings = new Dictionary<ProductInstanceId, ReplacedOldBuildingOrLevel>();

        foreach (var oldBuilding in analyzed.Buildings)
        {
            var productOldBuilding = ReplacedOldBuildingOrLevel.OfOldBuilding(product, oldBuilding.Id, oldBuilding.Name, oldBuilding.Placement);
            product.AddOldBuilding(productOldBuilding);
            // Dictionary.Add throws if two analyzed buildings share an id.
            buildings.Add(oldBuilding.Id, productOldBuilding);
        }

        // With exactly one analyzed building, levels whose building is missing or unknown fall
        // back to it. With zero or several buildings, there is no fallback.
        var buildingAssociatedWithLevel = analyzed.Buildings.Count == 1 ? buildings[analyzed.Buildings[0].Id] : null;
        ReplacedOldBuildingOrLevel? levelsWithoutBuilding = null;
        var levelsWithBuildings = new List<(ReplacedOldBuildingOrLevel, OldLevelInstance)>(analyzed.Levels.Count);

        foreach (var level in analyzed.Levels)
        {
            // Covers both a level without a building id and an id that matches no analyzed
            // building.
            if (!level.TryGetBuilding(out var oldBuildingId) || !buildings.TryGetValue(oldBuildingId, out var oldBuilding))
                oldBuilding = buildingAssociatedWithLevel;
            
            // All unowned levels share a single levels-without-building entry. It is created and
            // registered on the product only when the first such level appears.
            if (oldBuilding == null)
            {
                if (levelsWithoutBuilding == null)
                {
                    levelsWithoutBuilding = ReplacedOldBuildingOrLevel.OfLevelsWithoutBuilding(product);
                    product.AddOldBuilding(levelsWithoutBuilding);
                }
                oldBuilding = levelsWithoutBuilding;
            }
            
            levelsWithBuildings.Add((oldBuilding, level));
        }

        return levelsWithBuildings;
    }
    
    /// <summary>
    /// Adds the level to its old building with a placement relative to levelFrame. Example: if
    /// levelFrame equals level.Placement, the stored placement is the identity. If levelFrame is
    /// the identity, the product placement is kept unchanged.
    /// </summary>
    private static ReplacedOldBuildingOrLevel AddOldLevel(ReplacedOldBuildingOrLevel oldBuilding, OldLevelInstance level, TransformationMatrix levelFrame)
    {
        var oldLevelPlacement = levelFrame.Inverse() * level.Placement;
        return oldBuilding.AddLevel(level.Id, level.Number, level.Name, oldLevelPlacement, level.CustomOptions);
    }

    /// <summary>
    /// Walks the tree under the root depth-first and gives each construction its placement in
    /// product coordinates, starting from the root's known product placement.
    /// </summary>
    private static Dictionary<ProposedConstruction, TransformationMatrix> CollectPlacementsInProduct(ProposedConstruction rootConstruction,
        TransformationMatrix rootPlacementInProduct)
    {
        var placementByConstruction = new Dictionary<ProposedConstruction, TransformationMatrix>();
        var stackPerConstructionAndTopPlacement = new Stack<(ProposedConstruction, TransformationMatrix)>();
        stackPerConstructionAndTopPlacement.Push((rootConstruction, rootPlacementInProduct));

        // Children are pushed in reverse, so they are popped in their original order. The walk is
        // therefore pre-order.
        while (stackPerConstructionAndTopPlacement.TryPop(out var constructionAndTopPlacement))
        {
            var (construction, placement) = constructionAndTopPlacement;

            if (!placementByConstruction.TryAdd(construction, placement))
                continue; // take first placement (from BuildingsParent, not from its child)
                
            var children = construction.ExistingChildren;
            for (var index = children.Count - 1; index >= 0; index--)
            {
                var child = children[index];
                // The child's placement relative to its owner, taken from both top placements.
                // Example: if the child's PlacementInTop equals the owner's, this is the identity
                // and the child shares the owner's product placement.
                var childPlacementInOwner = construction.PlacementInTop.Inverse() * child.PlacementInTop;
                stackPerConstructionAndTopPlacement.Push((child, placement * childPlacementInOwner));
            }
        }

        return placementByConstruction;
    }

    /// <summary>
    /// Returns the first Building-role construction, in dictionary enumeration order, whose product
    /// placement coincides with the given one. Returns null if there is none.
    /// </summary>
    private static ProposedConstruction? FindBuildingAt(ReadOnlyDictionary<ProposedConstruction, TransformationMatrix> placementByConstruction,
        TransformationMatrix placementInProduct)
    {
        foreach (var (construction, placementOfConstruction) in placementByConstruction)
            if (construction.Role == ConversionRole.Building && PlacementComparison.Coincide(placementOfConstruction, placementInProduct))
                return construction;

        return null;
    }
} // class OldBuildingAndLevelAssignment
