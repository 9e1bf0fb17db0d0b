using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.ClientLogic.Resources;
using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

/// <summary>
/// Tree of constructions proposed by converting the old buildings and levels into new ones.
/// </summary>
public sealed class OldBuildingsAndLevelsConversionProposal
{
    readonly ConstantList<ProposedProduct> _products;
    readonly IReadOnlyList<ProposedConstruction> _existingConstructions;
    readonly List<List<ProposedConstruction>> _insertionsOfRepeatedProducts;
    readonly List<ProposedConstruction> _tops;
    readonly List<CoincidingLevels> _coincidingLevelGroups = new();
    readonly TypicalLevelsProposal _typicalLevelsProposal;
    readonly ExistingLevelProductsProposal _existingLevelProductsProposal;
    readonly ProposedConstruction _site = ProposedConstruction.NewSite();
    readonly List<ProposedConstruction> _shownTops = new();
    ProductPlacements _placements = null!;
    /// <summary>
    /// Null whenever no product needs the site as its root. The site is then left out of ShownTops
    /// and is passed to the command builder as null.
    /// </summary>
    SiteLayout? _siteLayout;

    /// <summary>
    /// Initializes an instance that proposes the tree and analyzes it when created.
    /// </summary>
    OldBuildingsAndLevelsConversionProposal(ConstantList<ProposedProduct> products, ExistingConstructionTrees existingTrees)
    {
        _products = products;
        _existingConstructions = existingTrees.Constructions;
        // Computed once from the existing constructions. Each group shares its list object with
        // this field, so GroupCoincidingLevels and ShowNewChildrenInAllInsertions always see the
        // same insertions in the same order.
        _insertionsOfRepeatedProducts = SelectInsertionsOfRepeatedProducts(_existingConstructions.ToReadOnly());
        _typicalLevelsProposal = new TypicalLevelsProposal(existingTrees.LevelProductNames);
        _existingLevelProductsProposal = new ExistingLevelProductsProposal(existingTrees.LevelProductsInTreeOrder);
        // A copy of the existing tops, because separations, merges and site wrapping insert,
        // remove and replace entries here.
        _tops = new List<ProposedConstruction>(existingTrees.Tops);
        // Runs last, because it reads every field assigned above and fills _placements,
        // _siteLayout, the shown tree and the counts.
        ProposeInitialTree();
    }

    /// <summary>
    /// Top constructions shown in the proposed tree
    /// </summary>
    public IReadOnlyList<ProposedConstruction> ShownTops
    {
        get { return _shownTops; }
    }

    /// <summary>
    /// Typical levels proposed for the new levels
    /// </summary>
    public IReadOnlyList<ProposedTypicalLevel> TypicalLevels
    {
        get { return _typicalLevelsProposal.TypicalLevels; }
    }

    /// <summary>
    /// Total count of new sites
    /// </summary>
    public int NewSiteCount { get; private set; }

    /// <summary>
    /// Total count of new buildings
    /// </summary>
    public int NewBuildingCount { get; private set; }

    /// <summary>
    /// Total count of new levels
    /// </summary>
    public int NewLevelCount { get; private set; }

    /// <summary>
    /// Count of existing constructions that acquire children
    /// </summary>
    public int ExistingConstructionsReceivingNewChildrenCount { get; private set; }

    /// <summary>
    /// Count of products whose existing site, building or level is replaced
    /// </summary>
    public int ReplacedRootProductCount { get; private set; }

    /// <summary>
    /// Count of products that only replace their existing construction
    /// </summary>
    public int ConvertedProductCount { get; private set; }

    /// <summary>
    /// Creates a conversion proposal of old buildings and levels and proposes the new tree within it.
    /// </summary>
    public static OldBuildingsAndLevelsConversionProposal Create(OldBuildingsAndLevelsAnalysis analysis)
    {
        ThrowIf.Argument.IsNull(analysis, nameof(analysis));
        ConstantList<ProposedProduct> products = CreateProducts(analysis);
        // The existing roots are assigned only after the trees are built, because the roots point
        // into those trees.
        ExistingConstructionTrees existingTrees = ExistingConstructionTrees.Build(analysis, products);
        existingTrees.AssignExistingRoots(products);
        return new OldBuildingsAndLevelsConversionProposal(products, existingTrees);
    }

    void CountConstructions()
    {
        CountNewAndChangedConstructions();
        CountProducts();
    }

    /// <summary>
    /// Counts the new constructions, the existing constructions that acquire new children and the
    /// new levels. Coinciding levels of different buildings are counted once.
    /// </summary>
    void CountNewAndChangedConstructions()
    {
        int siteCount = 0;
        int buildingCount = 0;
        int levelCount = 0;
        HashSet<CoincidingLevels> countedCoincidingLevels = new();
        HashSet<ProductId> existingReceivers = new();
        // The tops are walked depth first. A child that belongs to another insertion of a repeated
        // product is skipped, so a construction shown under several insertions is counted once.
        Stack<ProposedConstruction> stack = new(_shownTops);
        while (stack.Count > 0)
        {
            ProposedConstruction construction = stack.Pop();
            // An existing construction is never counted as new. It only counts as a receiver, and
            // a ProductId set gives one count per product even when that product is inserted many
            // times.
            if (construction.TryGetExistingProduct(out ProductId product))
            {
                if (construction.ReceivesNewChildren) existingReceivers.Add(product);
            }
            else if (construction.IsNewSite) siteCount++;
            else if (construction.Kind == ConstructionKind.Building) buildingCount++;
            else if (construction.Kind == ConstructionKind.Level)
            {
                CoincidingLevels? coincidingLevels = construction.CoincidingLevels;
                if (coincidingLevels is not null)
                {
                    // Coinciding levels share one CoincidingLevels group, so the whole group
                    // counts as one new level. For example, three coinciding levels in two
                    // insertions plus one ordinary level make a NewLevelCount of 2.
                    if (countedCoincidingLevels.Add(coincidingLevels)) levelCount++;
                }
                else levelCount++;
            }
            else throw new InvalidOperationException("A new construction is a site, a building or a level");
            foreach (ProposedConstruction child in construction.Children)
            {
                if (!child.IsOfOtherInsertion(construction)) stack.Push(child);
            }
        }
        NewSiteCount = siteCount;
        NewBuildingCount = buildingCount;
        NewLevelCount = levelCount;
        ExistingConstructionsReceivingNewChildrenCount = existingReceivers.Count;
    }

    /// <summary>
    /// Counts the products that only replace their existing construction and those that replace
    /// their existing site, building or level
    /// </summary>
    void CountProducts()
    {
        int convertedCount = 0;
        int replacedRootCount = 0;
        foreach (ProposedProduct product in _products)
        {
            // The two flags are tested separately, so one product can add to both counts.
            if (product.IsConverted) convertedCount++;
            if (product.IsExistingRootReplaced) replacedRootCount++;
        }
        ConvertedProductCount = convertedCount;
        ReplacedRootProductCount = replacedRootCount;
    }

    /// <summary>
    /// Tells whether the constructions can be merged, including the layout of the merged
    /// building and of the site. It also tells why not.
    /// </summary>
    public bool CanMerge(ReadOnlyList<ProposedConstruction> constructions, [MaybeNullWhen(true)] out string reason)
    {
        ThrowIf.Argument.IsStructNotInitialized(constructions.IsValid, nameof(constructions));
        // Duplicates are removed so that selecting the same construction twice neither fails the
        // check nor merges a construction into itself.
        List<ProposedConstruction> distinctConstructions = constructions.AsEnumerable().Distinct().ToList();
        return CanMergeDistinctConstructions(distinctConstructions, out _, out reason);
    }

    /// <summary>
    /// Selects the construction whose contents stay when the constructions are merged
    /// </summary>
    public static ProposedConstruction? SelectMergeTarget(ReadOnlyList<ProposedConstruction> constructions)
    {
        ThrowIf.Argument.IsStructNotInitialized(constructions.IsValid, nameof(constructions));
        return MergeRules.SelectTarget(constructions);
    }

    /// <summary>
    /// Merges the constructions of one kind into the construction whose contents stay.
    /// </summary>
    /// <returns>The construction whose contents stay</returns>
    public ProposedConstruction Merge(ReadOnlyList<ProposedConstruction> constructions)
    {
        ThrowIf.Argument.IsStructNotInitialized(constructions.IsValid, nameof(constructions));
        List<ProposedConstruction> distinctConstructions = constructions.AsEnumerable().Distinct().ToList();
        // Runs the same check as CanMerge and also gets the target from it. A caller that skipped
        // CanMerge gets an exception here, before anything has changed.
        ThrowIf.Precondition.Failed(CanMergeDistinctConstructions(distinctConstructions, out ProposedConstruction target, out string? reason),
           "The constructions can be merged");
        bool mergesLevels = MergeRules.MergesLevels(target);
        // Called before the loops so that the target keeps its name and number while other
        // constructions are merged into it.
        target.KeepNameAndNumberOnMerge();
        if (mergesLevels)
        {
            foreach (ProposedConstruction level in distinctConstructions)
            {
                if (!ReferenceEquals(level, target)) MergeLevel(target, level);
            }
        }
        else
        {
            // The existing levels of the target are captured once, before any building moves.
            // Later buildings are therefore matched against the target's original levels, not
            // against levels moved in from earlier buildings.
            LevelPlacementMatching.ExistingLevelsInOwner targetLevels = LevelPlacementMatching.ExistingLevelsInOwner.Of(target);
            foreach (ProposedConstruction building in distinctConstructions)
            {
                if (!ReferenceEquals(building, target)) MergeBuilding(targetLevels, building);
            }
        }
        // One recalculation after all moves, so roots, tree, counts and level products are rebuilt
        // together.
        Recalculate();
        return target;
    }

    /// <summary>
    /// Tells whether distinct constructions of one kind can be merged and picks the construction
    /// whose contents stay. No proposal is changed.
    /// </summary>
    bool CanMergeDistinctConstructions(ReadOnlyList<ProposedConstruction> distinctConstructions, [NotNullWhen(true)] out ProposedConstruction? target,
       [NotNullWhen(false)] out string? reason)
    {
        if (!MergeRules.CanMergeIgnoringBuildingPlacements(distinctConstructions, out target, out reason)) return false;
        // Merged levels stay inside their owners, so building placements do not change and need no
        // check.
        if (MergeRules.MergesLevels(target)) return true;
        return CanMergeBuildings(target, distinctConstructions, out reason);
    }

    /// <summary>
    /// Tells whether the buildings can be merged without a new placement conflict and without
    /// more products of the site in conflict than before the merge.
    /// </summary>
    bool CanMergeBuildings(ProposedConstruction target, ReadOnlyList<ProposedConstruction> buildings,
       [NotNullWhen(false)] out string? reason)
    {
        if (!TryPlaceAsIfMerged(target, buildings, out SiteLayout? siteLayoutAfterMerge, out reason)) return false;
        HashSet<ProposedProduct> siteConflictingProductsAfterMerge = SelectSiteConflictingProducts(siteLayoutAfterMerge);
        // The merge is refused if more site products would conflict afterwards than have an
        // unresolved conflict now. Equal counts are accepted. This compares counts only: a merge
        // that removes one conflict and adds another passes.
        if (siteConflictingProductsAfterMerge.Count > CountProductsWithUnresolvedSiteConflict())
        {
            reason = DescribeProductsAddedToSiteConflicts(siteConflictingProductsAfterMerge);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Tells whether the merged building is placed without a new conflict and how the site is
    /// then laid out. No proposal is changed.
    /// </summary>
    bool TryPlaceAsIfMerged(ProposedConstruction target, ReadOnlyList<ProposedConstruction> buildings,
       out SiteLayout? siteLayoutAfterMerge, [NotNullWhen(false)] out string? reason)
    {
        // Capacity 0 because the builder fills as buildings are added. The target itself is never
        // added, so it keeps its own placement.
        ConstantDictionary<ProposedConstruction, ProposedConstruction>.Builder mergeTargetByBuildingBuilder = ConstantDictionary.CreateBuilder<ProposedConstruction, ProposedConstruction>(0);
        // The tops of every merged building, the target's included, are handed to FindNewConflict
        // as the tops involved in the merge.
        List<ProposedConstruction> tops = new(buildings.Count);
        foreach (ProposedConstruction building in buildings)
        {
            tops.Add(building.Top);
            if (!ReferenceEquals(building, target)) mergeTargetByBuildingBuilder.Add(building, target);
        }
        ConstantDictionary<ProposedConstruction, ProposedConstruction> mergeTargetByBuilding = mergeTargetByBuildingBuilder.MoveToConstant();
        // Placements are worked out as if merged. _placements and the proposed constructions stay
        // unchanged, so a failed check leaves nothing to undo.
        ProductPlacements mergedPlacements = ProductPlacements.ResolveAsIfMerged(_products, mergeTargetByBuilding);
        PlacementConflict? newConflict = mergedPlacements.FindNewConflict(_placements, target.Top, tops);
        if (newConflict is not null)
        {
            siteLayoutAfterMerge = null;
            reason = newConflict.Describe();
            return false;
        }
        siteLayoutAfterMerge = PlaceSiteAsIfMerged(mergedPlacements, mergeTargetByBuilding);
        reason = null;
        return true;
    }

    /// <summary>
    /// Places the site products as if the buildings were merged, using the placements of the
    /// merged building and of the untouched tops
    /// </summary>
    SiteLayout? PlaceSiteAsIfMerged(ProductPlacements mergedPlacements,
       ConstantDictionary<ProposedConstruction, ProposedConstruction> mergeTargetByBuilding)
    {
        List<ProposedProduct> siteProducts = new();
        foreach (ProposedProduct product in _products)
        {
            // A product with an existing root never goes to the site, as in RecalculateRoots.
            if (product.HasExistingRoot) continue;
            ProposedConstruction? siteRoot = ChooseRoot(product, mergedPlacements, out _);
            if (ReferenceEquals(siteRoot, _site)) siteProducts.Add(product);
        }
        // No site products means no site layout. SelectSiteConflictingProducts then returns an
        // empty set.
        if (siteProducts.Count == 0) return null;
        // Tops merged away are left out. The target is not a key, so it stays and stands in for
        // them.
        List<ProposedConstruction> tops = _tops.FindAll(top => !mergeTargetByBuilding.ContainsKey(top));
        return SiteLayout.Place(_products, siteProducts, tops, mergedPlacements);
    }

    /// <summary>
    /// Selects the products that have a conflict in the proposed site
    /// </summary>
    static HashSet<ProposedProduct> SelectSiteConflictingProducts(SiteLayout? siteLayout)
    {
        HashSet<ProposedProduct> conflictingProducts = new();
        if (siteLayout is null) return conflictingProducts;
        foreach (SiteConflict conflict in siteLayout.Conflicts)
        {
            conflictingProducts.Add(conflict.Product);
        }
        return conflictingProducts;
    }

    /// <summary>
    /// Counts the products whose placement in the proposed site has an unresolved conflict.
    /// </summary>
    int CountProductsWithUnresolvedSiteConflict()
    {
        int count = 0;
        foreach (ProposedProduct product in _products)
        {
            if (product.TryGetUnresolvedSiteConflict(out _)) count++;
        }
        return count;
    }

    /// <summary>
    /// Describes the products of the site that have a conflict only after the merge
    /// </summary>
    string DescribeProductsAddedToSiteConflicts(ReadOnlySet<ProposedProduct> siteConflictingProductsAfterMerge)
    {
        List<string> productNames = new();
        foreach (ProposedProduct product in _products)
        {
            // Only products that newly join a conflict are named. Products already in an
            // unresolved conflict are left out of the message.
            if (siteConflictingProductsAfterMerge.Contains(product) && !product.TryGetUnresolvedSiteConflict(out _))
            {
                productNames.Add(product.Name);
            }
        }
        return Strings.BuildingsArrangedUnlikeSiteAfterMerge(QuotedNameList.Join(productNames.ToReadOnly()));
    }

    /// <summary>
    /// Moves the old buildings and the levels of a building into the target, merging the levels
    /// that a level of the target accepts, and removes the building
    /// </summary>
    void MergeBuilding(LevelPlacementMatching.ExistingLevelsInOwner targetLevels, ProposedConstruction building)
    {
        ProposedConstruction target = targetLevels.Owner;
        // ToList takes a snapshot, because the loop removes entries from the collection it walks.
        foreach (ReplacedOldBuildingOrLevel oldBuilding in building.ReplacedOldBuildingsOrLevels.ToList())
        {
            building.RemoveReplacedOldBuildingOrLevel(oldBuilding);
            target.AddReplacedOldBuildingOrLevel(oldBuilding);
        }
        foreach (ProposedConstruction level in building.OwnedLevels.ToList())
        {
            building.RemoveLevel(level);
            // A level accepted by an existing target level is merged into it and disappears.
            // Otherwise the whole level moves to the target.
            ProposedConstruction? targetLevel = LevelPlacementMatching.FindLevelAcceptingAll(targetLevels, level);
            if (targetLevel is null)
            {
                target.AddLevel(level);
                continue;
            }
            targetLevel.KeepNameAndNumberOnMerge();
            MoveReplacedOldLevels(level, targetLevel);
        }
        // An added building belongs to its parent. Any other building being merged is a top and is
        // removed from _tops.
        if (building.IsAddedBuilding) building.Parent!.RemoveAddedBuilding(building);
        else _tops.Remove(building);
    }

    /// <summary>
    /// Moves the old levels of the level into the target and removes the level
    /// </summary>
    static void MergeLevel(ProposedConstruction target, ProposedConstruction level)
    {
        // The owner is read before the move, while the level still belongs to it.
        ProposedConstruction owner = level.Owner;
        MoveReplacedOldLevels(level, target);
        owner.RemoveLevel(level);
    }

    /// <summary>
    /// Moves the old levels of one proposed construction into another one
    /// </summary>
    static void MoveReplacedOldLevels(ProposedConstruction from, ProposedConstruction to)
    {
        foreach (ReplacedOldBuildingOrLevel oldLevel in from.ReplacedOldBuildingsOrLevels.ToList())
        {
            from.RemoveReplacedOldLevel(oldLevel);
            to.AddReplacedOldLevel(oldLevel);
        }
    }

    /// <summary>
    /// Places the buildings of the existing constructions and the roots of the proposed products
    /// again because the proposed constructions changed
    /// </summary>
    [MemberNotNull(nameof(_placements))]
    void RecalculateRoots()
    {
        _placements = ProductPlacements.Resolve(_products);
        List<ProposedProduct> siteProducts = new();
        foreach (ProposedProduct product in _products)
        {
            // A product that keeps its existing root is not placed again.
            if (product.KeepsExistingRoot) continue;
            if (product.IsExistingRootReplaced)
            {
                // A replaced existing root takes the parent of the old root construction and the
                // old placement. The ! marks assume such a product always has both.
                product.SetProposedRoot(product.ExistingRootConstruction!.Parent!, product.ExistingRootPlacement!);
                continue;
            }
            ProposedConstruction root = ChooseRoot(product, _placements, out TransformationMatrix rootPlacement);
            if (ReferenceEquals(root, _site)) siteProducts.Add(product);
            product.SetProposedRoot(root, rootPlacement);
        }
        // The site is laid out only after every other product has a root. Each site product then
        // gets its placement from this layout, which replaces the identity placement set just
        // above.
        _siteLayout = siteProducts.Count > 0 ? SiteLayout.Place(_products, siteProducts, _tops, _placements) : null;
        foreach (ProposedProduct product in siteProducts)
        {
            product.SetProposedRoot(_site, _siteLayout!.GetRootPlacement(product));
        }
        // Must run after the site layout is rebuilt. Until then the flags describe the previous
        // layout.
        MarkUnresolvedSiteConflicts();
    }

    /// <summary>
    /// Marks the products of the proposed site that kept a conflict
    /// </summary>
    void MarkUnresolvedSiteConflicts()
    {
        foreach (ProposedProduct product in _products)
        {
            // All flags are cleared first, so a product whose conflict has gone does not keep an
            // old message.
            product.SetUnresolvedSiteConflict(null);
        }
        if (_siteLayout is null) return;
        foreach (SiteConflict conflict in _siteLayout.Conflicts)
        {
            // Only the first conflict of a product is recorded. Later conflicts of the same
            // product are skipped.
            if (!conflict.Product.TryGetUnresolvedSiteConflict(out _)) conflict.Product.SetUnresolvedSiteConflict(conflict.DescribeUnresolved());
        }
    }

    /// <summary>
    /// Chooses the proposed root of the construction of an old product with the placements
    /// between the products and the proposed constructions
    /// </summary>
    ProposedConstruction? ChooseRoot(ProposedProduct product, ProductPlacements placements, out TransformationMatrix rootPlacement)
    {
        rootPlacement = TransformationMatrix.Identity;
        IReadOnlyList<ProposedConstruction> constructions = placements.GetConstructionsReceivingOldLevels(product);
        // Null here is the "no root" result. It happens when no proposed construction receives the
        // product's old levels.
        if (constructions.Count == 0) return null;
        ProposedConstruction firstTop = constructions[0].Top;
        foreach (ProposedConstruction construction in constructions)
        {
            // Old levels spread over more than one top can only share the site as a root. The
            // identity placement is returned because SiteLayout later gives the real one.
            if (!ReferenceEquals(construction.Top, firstTop)) return _site;
        }
        ProposedConstruction root = FindCommonAncestor(constructions.ToReadOnly());
        // Placement in the top times the root's placement inside that top. The order of the
        // factors follows the order GetTopPlacement and PlacementInTop are defined in.
        rootPlacement = GetTopPlacement(placements, product, firstTop) * root.PlacementInTop;
        return root;
    }

    /// <summary>
    /// Finds the nearest construction that contains every given construction
    /// </summary>
    static ProposedConstruction FindCommonAncestor(ReadOnlyList<ProposedConstruction> constructions)
    {
        // Starts at the first construction and climbs to parents until every construction lies at
        // or below the ancestor. This needs at least one construction, which ChooseRoot makes sure
        // of.
        ProposedConstruction commonAncestor = constructions[0];
        foreach (ProposedConstruction construction in constructions)
        {
            while (!ReferenceEquals(construction, commonAncestor) && !construction.IsDescendantOf(commonAncestor))
            {
                ProposedConstruction? parent = commonAncestor.Parent;
                ThrowIf.Invariant.Failed(parent is not null, "Constructions of one top have a common ancestor");
                commonAncestor = parent;
            }
        }
        return commonAncestor;
    }

    /// <summary>
    /// Gets the placement of a product in a top of its constructions
    /// </summary>
    static TransformationMatrix GetTopPlacement(ProductPlacements placements, ProposedProduct product, ProposedConstruction top)
    {
        ThrowIf.Invariant.Failed(placements.TryGetPlacement(product, top, out TopPlacement placement),
           "A covered construction is placed in the product");
        return placement.Placement;
    }

    /// <summary>
    /// Moves an old building, or the old building of an old level, out of its construction into
    /// a new building.<br/>
    /// When the product has an existing root, the new building is added to the site of the root.
    /// </summary>
    /// <param name="oldBuildingOrLevel">Old building or old level that can be separated</param>
    /// <returns>The proposed construction that receives the old building</returns>
    public ProposedConstruction Separate(ReplacedOldBuildingOrLevel oldBuildingOrLevel)
    {
        ThrowIf.Argument.IsNull(oldBuildingOrLevel, nameof(oldBuildingOrLevel));
        ThrowIf.Precondition.Failed(oldBuildingOrLevel.CanSeparate, "The old building or level can be separated");
        // An old level is separated together with its whole old building. The ! assumes a
        // separable level always has one.
        ReplacedOldBuildingOrLevel oldBuilding = oldBuildingOrLevel.Construction.Kind == ConstructionKind.Level
           ? oldBuildingOrLevel.OldBuilding! : oldBuildingOrLevel;
        // The level products are remembered before the move, because moving removes the old levels
        // from their proposed levels and new levels may disappear.
        Dictionary<ReplacedOldBuildingOrLevel, ProposedConstruction> levelByOldLevel = RememberLevelsWithLevelProducts(oldBuilding);
        ProposedConstruction construction = oldBuilding.Construction!;
        ProposedConstruction separated = oldBuilding.Product.HasExistingRoot
           ? SeparateInTreeOfExistingRoot(construction, oldBuilding)
           : SeparateOldBuildings(construction, new ReplacedOldBuildingOrLevel[] { oldBuilding }, ProposedConstruction.NewBuilding());
        RestoreLevelProductsOfSeparatedLevels(separated, levelByOldLevel);
        Recalculate();
        return separated;
    }

    /// <summary>
    /// Moves the old buildings into a new, empty construction and places this construction
    /// after the top of the old one
    /// </summary>
    ProposedConstruction SeparateOldBuildings(ProposedConstruction building,
       ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildings, ProposedConstruction separated)
    {
        MoveOldBuildings(building, separated, oldBuildings);
        // Inserted right after the top it came from, so the separated building shows next to its
        // source.
        _tops.Insert(_tops.IndexOf(building.Top) + 1, separated);
        return separated;
    }

    /// <summary>
    /// Moves the old building and its old levels into a new building added to the site around
    /// the existing root or to the parent of the added building.<br/>
    /// When the building is the existing root, its old levels are placed relative to the old
    /// building in the existing root.
    /// </summary>
    ProposedConstruction SeparateInTreeOfExistingRoot(ProposedConstruction building, ReplacedOldBuildingOrLevel oldBuilding)
    {
        bool isRoot = ReferenceEquals(building, oldBuilding.Product.ExistingRootConstruction);
        // Only an existing root or an added building can hold an old building of such a product.
        // Any other case means the tree is wrong.
        ThrowIf.Invariant.Failed(isRoot || building.IsAddedBuilding,
           "An old building of a product with an existing root is separated from the root or from an added building");
        ProposedConstruction site = isRoot ? GetOrAddSiteAround(building) : building.Parent!;
        TransformationMatrix placementInExistingRoot = oldBuilding.PlacementInExistingRoot;
        ProposedConstruction separated = ProposedConstruction.NewBuildingIn(site, placementInExistingRoot);
        if (isRoot)
        {
            // For the root, the old levels are detached and placed again relative to the new
            // building before MoveOldBuildings runs. That method calls
            // RemoveOldLevelsFromConstructions again, which then skips levels whose Construction
            // is null.
            RemoveOldLevelsFromConstructions(oldBuilding);
            oldBuilding.PlaceLevelsRelativeTo(placementInExistingRoot);
        }
        MoveOldBuildings(building, separated, new ReplacedOldBuildingOrLevel[] { oldBuilding });
        return separated;
    }

    /// <summary>
    /// Moves the old buildings from one proposed construction to another one and adds their old
    /// levels to the levels of the other one
    /// </summary>
    static void MoveOldBuildings(ProposedConstruction from, ProposedConstruction to,
       ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildings)
    {
        List<ReplacedOldBuildingOrLevel> levels = new();
        foreach (ReplacedOldBuildingOrLevel oldBuilding in oldBuildings)
        {
            // The old levels leave their current proposed levels first, so AddOldLevelsToOwner can
            // place them again in the target.
            RemoveOldLevelsFromConstructions(oldBuilding);
            from.RemoveReplacedOldBuildingOrLevel(oldBuilding);
            to.AddReplacedOldBuildingOrLevel(oldBuilding);
            levels.AddRange(oldBuilding.Levels);
        }
        LevelPlacementMatching.AddOldLevelsToOwner(to, levels);
    }

    /// <summary>
    /// Remembers the proposed levels of the old levels of the old building that have a typical
    /// level or an existing level product, so that they can be given back after separation.
    /// </summary>
    static Dictionary<ReplacedOldBuildingOrLevel, ProposedConstruction> RememberLevelsWithLevelProducts(ReplacedOldBuildingOrLevel oldBuilding)
    {
        Dictionary<ReplacedOldBuildingOrLevel, ProposedConstruction> levelByOldLevel = new();
        foreach (ReplacedOldBuildingOrLevel oldLevel in oldBuilding.Levels)
        {
            ProposedConstruction? level = oldLevel.Construction;
            if (level is not null && (level.TypicalLevel is not null || level.ExistingLevelProduct is not null))
            {
                // Only levels that carry a typical level or an existing level product are
                // remembered. Add would throw if one old level showed up twice.
                levelByOldLevel.Add(oldLevel, level);
            }
        }
        return levelByOldLevel;
    }

    /// <summary>
    /// Gives the level products back to the levels of the separated building
    /// </summary>
    static void RestoreLevelProductsOfSeparatedLevels(ProposedConstruction separatedBuilding,
       ReadOnlyDictionary<ReplacedOldBuildingOrLevel, ProposedConstruction> levelByOldLevel)
    {
        foreach (ProposedConstruction level in separatedBuilding.OwnedLevels)
        {
            foreach (ReplacedOldBuildingOrLevel oldLevel in level.ReplacedOldBuildingsOrLevels)
            {
                if (levelByOldLevel.TryGetValue(oldLevel, out ProposedConstruction? sourceLevel))
                {
                    level.TypicalLevel = sourceLevel.TypicalLevel;
                    level.ExistingLevelProduct = sourceLevel.ExistingLevelProduct;
                    // The first old level found decides. Other old levels of the same new level
                    // are not checked.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Removes the old levels of an old building from their proposed levels. A new level left
    /// without old levels goes away.
    /// </summary>
    static void RemoveOldLevelsFromConstructions(ReplacedOldBuildingOrLevel oldBuilding)
    {
        foreach (ReplacedOldBuildingOrLevel oldLevel in oldBuilding.Levels)
        {
            ProposedConstruction? level = oldLevel.Construction;
            if (level is null) continue;
            level.RemoveReplacedOldLevel(oldLevel);
            // Existing levels stay even when they become empty. New levels that become empty are
            // removed.
            if (!level.IsExisting && level.ReplacedOldBuildingsOrLevels.Count == 0)
            {
                level.Owner.RemoveLevel(level);
            }
        }
    }

    /// <summary>
    /// Separates old buildings from their constructions while this decreases the conflicts of the
    /// site products. When a separation does not decrease the conflicts, the old buildings go back.
    /// </summary>
    void SeparateForSite()
    {
        int conflictCount = _siteLayout?.Conflicts.Count ?? 0;
        // Holds the pairs already tried. It is cleared after each separation that is kept, because
        // a new layout can make old pairs worth trying again.
        HashSet<(ProposedProduct SiteProduct, ProposedConstruction Target)> triedBuildings = new();
        while (TrySeparateForSite(triedBuildings, out ProposedConstruction? separated, out ProposedConstruction? separatedFrom))
        {
            RecalculateRoots();
            int newConflictCount = _siteLayout?.Conflicts.Count ?? 0;
            // A separation that does not lower the conflict count is undone. Its pair stays in
            // triedBuildings, so the loop ends once every pair has failed.
            if (newConflictCount >= conflictCount)
            {
                ReturnSeparatedOldBuildings(separated, separatedFrom);
                RecalculateRoots();
                continue;
            }
            if (TryMergeIntoSeparatedBuilding(separated, separatedFrom)) RecalculateRoots();
            // Takes the lower count, measured before or after the follow-up merge. That merge is
            // allowed to keep the count level or change it.
            conflictCount = Math.Min(newConflictCount, _siteLayout?.Conflicts.Count ?? 0);
            triedBuildings.Clear();
        }
    }

    /// <summary>
    /// Tries to separate the old buildings that make a site product conflict with its place,
    /// looking at the top and then at the anchor top of each conflict.
    /// </summary>
    /// <param name="triedBuildings">Pairs of a site product and a construction that were already
    /// tried</param>
    /// <param name="separated">Construction that received the old buildings</param>
    /// <param name="separatedFrom">Construction the old buildings are moved out of</param>
    bool TrySeparateForSite(HashSet<(ProposedProduct SiteProduct, ProposedConstruction Target)> triedBuildings,
       [NotNullWhen(true)] out ProposedConstruction? separated, [NotNullWhen(true)] out ProposedConstruction? separatedFrom)
    {
        separated = null;
        separatedFrom = null;
        if (_siteLayout is null) return false;
        Dictionary<ProposedProduct, List<SiteConflict>> conflictClasses = GroupConflictsByClass(_siteLayout.Conflicts.ToReadOnly());
        List<ReplacedOldBuildingOrLevel> originOldBuildings = new();
        foreach (SiteConflict conflict in _siteLayout.Conflicts)
        {
            // Every conflict is keyed in conflictClasses by its FirstProductOfDisagreeingClass, so
            // this lookup always succeeds.
            List<SiteConflict> classConflicts = conflictClasses[conflict.FirstProductOfDisagreeingClass];
            // The conflict's own top is tried first and its anchor top second. Each attempt clears
            // and refills the shared list.
            separatedFrom = TryCollectOriginOldBuildings(conflict, conflict.Top, classConflicts, originOldBuildings, triedBuildings)
               ?? TryCollectOriginOldBuildings(conflict, conflict.AnchorTop, classConflicts, originOldBuildings, triedBuildings);
            if (separatedFrom is not null)
            {
                separated = SeparateOldBuildings(separatedFrom, originOldBuildings,
                   ProposedConstruction.NewSeparatedBuilding(conflict.Describe()));
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Groups the conflicts by the first product of their disagreeing class
    /// </summary>
    static Dictionary<ProposedProduct, List<SiteConflict>> GroupConflictsByClass(ReadOnlyList<SiteConflict> conflicts)
    {
        Dictionary<ProposedProduct, List<SiteConflict>> conflictClasses = new();
        foreach (SiteConflict conflict in conflicts)
        {
            if (!conflictClasses.TryGetValue(conflict.FirstProductOfDisagreeingClass, out List<SiteConflict>? classConflicts))
            {
                classConflicts = new List<SiteConflict>();
                conflictClasses.Add(conflict.FirstProductOfDisagreeingClass, classConflicts);
            }
            classConflicts.Add(conflict);
        }
        return conflictClasses;
    }

    /// <summary>
    /// Collects the old buildings of the origin building of the conflict at the top that the
    /// conflicts of its class originate from.<br/>
    /// Fails when there is no origin building, when it was already tried for this class, or when
    /// all old buildings of a new building would be collected.
    /// </summary>
    ProposedConstruction? TryCollectOriginOldBuildings(SiteConflict conflict, ProposedConstruction top,
       ReadOnlyList<SiteConflict> classConflicts, List<ReplacedOldBuildingOrLevel> originOldBuildings,
       HashSet<(ProposedProduct SiteProduct, ProposedConstruction Target)> triedBuildings)
    {
        originOldBuildings.Clear();
        ProposedConstruction? building = FindOriginBuilding(conflict.Product, top);
        // HashSet.Add returning false means the pair was tried before, and that counts as failure.
        if (building is null || !triedBuildings.Add((conflict.FirstProductOfDisagreeingClass, building))) return null;
        HashSet<ReplacedOldBuildingOrLevel> collectedOldBuildings = new();
        foreach (SiteConflict classConflict in classConflicts)
        {
            AddOriginOldBuildings(classConflict.Product, classConflict.Top, building, originOldBuildings, collectedOldBuildings);
            AddOriginOldBuildings(classConflict.Product, classConflict.AnchorTop, building, originOldBuildings, collectedOldBuildings);
        }
        // If this would take every old building of a new building, the result would be an empty
        // building, so it fails. An existing building may give up all its old buildings.
        return building.IsExisting || originOldBuildings.Count != building.ReplacedOldBuildingsOrLevels.Count ? building : null;
    }

    /// <summary>
    /// Finds the proposed construction of an old building of an origin of the product at the
    /// top, skipping origins with an existing root
    /// </summary>
    ProposedConstruction? FindOriginBuilding(ProposedProduct product, ProposedConstruction top)
    {
        if (!_placements.TryGetPlacement(product, top, out TopPlacement placement)) return null;
        foreach (ProposedProduct origin in placement.Origins)
        {
            if (origin.HasExistingRoot) continue;
            foreach (ReplacedOldBuildingOrLevel oldBuilding in origin.OldBuildings)
            {
                // The null-conditional skips old buildings that are not yet assigned to a
                // construction.
                if (ReferenceEquals(oldBuilding.Construction?.Top, top)) return oldBuilding.Construction;
            }
        }
        return null;
    }

    /// <summary>
    /// Collects the old buildings of the origins of a product at the top that stand in the
    /// building
    /// </summary>
    void AddOriginOldBuildings(ProposedProduct product, ProposedConstruction top, ProposedConstruction building,
       List<ReplacedOldBuildingOrLevel> originOldBuildings, HashSet<ReplacedOldBuildingOrLevel> collectedOldBuildings)
    {
        if (!ReferenceEquals(top, building.Top)
            || !_placements.TryGetPlacement(product, top, out TopPlacement placement)) return;
        foreach (ProposedProduct origin in placement.Origins)
        {
            if (origin.HasExistingRoot) continue;
            foreach (ReplacedOldBuildingOrLevel oldBuilding in origin.OldBuildings)
            {
                // collectedOldBuildings keeps the list free of duplicates even when several class
                // conflicts share origins.
                if (ReferenceEquals(oldBuilding.Construction, building) && collectedOldBuildings.Add(oldBuilding))
                {
                    originOldBuildings.Add(oldBuilding);
                }
            }
        }
    }

    /// <summary>
    /// Tries to merge the building just separated for the site into another automatically
    /// separated top of the same name, when the merge adds no conflict in the site.
    /// </summary>
    bool TryMergeIntoSeparatedBuilding(ProposedConstruction separated, ProposedConstruction separatedFrom)
    {
        string separatedNameKey = ConstructionNameKeys.ToNameKey(separated.Name);
        foreach (ProposedConstruction top in _tops)
        {
            // Only new tops that were separated automatically are candidates. The building itself
            // and its source are left out.
            if (ReferenceEquals(top, separated) || ReferenceEquals(top, separatedFrom) || top.IsExisting) continue;
            if (!top.TryGetAutomaticSeparationReason(out _)) continue;
            if (!string.Equals(ConstructionNameKeys.ToNameKey(top.Name), separatedNameKey, StringComparison.Ordinal)) continue;
            List<ProposedConstruction> buildings = new() { top, separated };
            if (!TryPlaceAsIfMerged(top, buildings, out SiteLayout? siteLayout, out _)) continue;
            // Both the conflict count and the number of conflicting products must stay the same or
            // go down.
            if ((siteLayout?.Conflicts.Count ?? 0) > (_siteLayout?.Conflicts.Count ?? 0)) continue;
            if (SelectSiteConflictingProducts(siteLayout).Count > CountProductsWithUnresolvedSiteConflict()) continue;
            LevelPlacementMatching.ExistingLevelsInOwner targetLevels = LevelPlacementMatching.ExistingLevelsInOwner.Of(top);
            MergeBuilding(targetLevels, separated);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the recently separated old buildings to the construction they were moved out of,
    /// when the separation did not decrease the conflicts in the site
    /// </summary>
    void ReturnSeparatedOldBuildings(ProposedConstruction separated, ProposedConstruction separatedFrom)
    {
        List<ReplacedOldBuildingOrLevel> oldBuildings = separated.ReplacedOldBuildingsOrLevels.ToList();
        MoveOldBuildings(separated, separatedFrom, oldBuildings);
        // The empty separated building is removed from the tops after its old buildings go back.
        _tops.Remove(separated);
    }

    /// <summary>
    /// Tells whether the constructions can become one typical level. It also tells why not.
    /// </summary>
    public bool CanMakeTypical(ReadOnlyList<ProposedConstruction> constructions, [MaybeNullWhen(true)] out string reason)
    {
        ThrowIf.Argument.IsStructNotInitialized(constructions.IsValid, nameof(constructions));
        return TypicalLevelsProposal.CanMakeTypical(constructions, out reason);
    }

    /// <summary>
    /// Makes the constructions one typical level
    /// </summary>
    public ProposedTypicalLevel MakeTypical(ReadOnlyList<ProposedConstruction> constructions)
    {
        ThrowIf.Argument.IsStructNotInitialized(constructions.IsValid, nameof(constructions));
        // The new levels are passed in tree order so that typical levels can be numbered in the
        // shown order.
        return _typicalLevelsProposal.MakeTypical(constructions, SelectNewLevelsInTreeOrder());
    }

    /// <summary>
    /// Sets the typical level of a level
    /// </summary>
    public void SetTypicalLevel(ProposedConstruction level, ProposedTypicalLevel? typicalLevel)
    {
        ThrowIf.Argument.IsNull(level, nameof(level));
        _typicalLevelsProposal.SetTypicalLevel(level, typicalLevel, SelectNewLevelsInTreeOrder());
    }

    /// <summary>
    /// Selects the existing level products that can be given to a level
    /// </summary>
    public List<ExistingLevelProduct> SelectExistingLevelProducts(ProposedConstruction level)
    {
        ThrowIf.Argument.IsNull(level, nameof(level));
        return _existingLevelProductsProposal.SelectFor(level, SelectNewLevelsInTreeOrder());
    }

    /// <summary>
    /// Gives an existing level product to a level and refreshes the typical levels
    /// </summary>
    public void SetExistingLevelProduct(ProposedConstruction level, ExistingLevelProduct existingLevelProduct)
    {
        ThrowIf.Argument.IsNull(level, nameof(level));
        ThrowIf.Argument.IsNull(existingLevelProduct, nameof(existingLevelProduct));
        List<ProposedConstruction> levels = SelectNewLevelsInTreeOrder();
        _existingLevelProductsProposal.SetExistingLevelProduct(level, existingLevelProduct, levels);
        // Refreshed because changing an existing level product can change which typical levels
        // fit.
        _typicalLevelsProposal.Refresh(levels);
    }

    /// <summary>
    /// Selects the existing levels that accept the old level and tells whether it can move into
    /// a new level
    /// </summary>
    public static List<ProposedConstruction> SelectExistingLevelsAccepting(ReplacedOldBuildingOrLevel oldLevel, out bool canMoveToNewLevel)
    {
        ThrowIf.Argument.IsNull(oldLevel, nameof(oldLevel));
        return LevelPlacementMatching.SelectExistingLevelsAccepting(oldLevel, out canMoveToNewLevel);
    }

    /// <summary>
    /// Moves an old level into an existing level that accepts it
    /// </summary>
    public void MoveToExistingLevel(ReplacedOldBuildingOrLevel oldLevel, ProposedConstruction existingLevel)
    {
        ThrowIf.Argument.IsNull(oldLevel, nameof(oldLevel));
        ThrowIf.Argument.IsNull(existingLevel, nameof(existingLevel));
        // Contains compares the level against the accepting levels, so only an existing level at
        // the old level's elevation is allowed.
        ThrowIf.Precondition.Failed(LevelPlacementMatching.SelectExistingLevelsAccepting(oldLevel, out _).Contains(existingLevel),
           "The old level is moved into an existing level at its elevation");
        // Moving into the level that already holds the old level changes nothing, so the
        // recalculation is skipped.
        if (ReferenceEquals(oldLevel.Construction, existingLevel)) return;
        MoveOldLevel(oldLevel, existingLevel);
        Recalculate();
    }

    /// <summary>
    /// Moves an old level into a new level at its placement, reusing a new level already there
    /// </summary>
    /// <returns>The new level that holds the old level</returns>
    public ProposedConstruction MoveToNewLevel(ReplacedOldBuildingOrLevel oldLevel)
    {
        ThrowIf.Argument.IsNull(oldLevel, nameof(oldLevel));
        ThrowIf.Precondition.Failed(oldLevel.TryGetPlacementInLevelsOwner(out ProposedConstruction levelsOwner, out TransformationMatrix placement),
           "The old level stands in a level of a building or of a construction that holds buildings");
        ThrowIf.Precondition.Failed(LevelPlacementMatching.CanMoveToNewLevel(levelsOwner, placement),
           "The old level starts elsewhere than every existing level at its elevation");
        ProposedConstruction construction = oldLevel.Construction!;
        // A new level that already starts where the old level starts is kept, and nothing is
        // recalculated.
        if (construction.IsNewLevel && !PlacementComparison.StartAtDifferentPointsInPlan(construction.PlacementInOwner, oldLevel.Placement))
        {
            return construction;
        }
        ProposedConstruction? foundLevel = LevelPlacementMatching.FindNewLevelAt(levelsOwner, placement);
        if (foundLevel is not null)
        {
            MoveOldLevel(oldLevel, foundLevel);
            Recalculate();
            return foundLevel;
        }
        ProposedConstruction newLevel = ProposedConstruction.NewLevel(levelsOwner, placement);
        levelsOwner.AddLevel(newLevel);
        MoveOldLevel(oldLevel, newLevel);
        Recalculate();
        return newLevel;
    }

    /// <summary>
    /// Renames a new construction together with its coinciding levels
    /// </summary>
    public void Rename(ProposedConstruction construction, string name)
    {
        ThrowIf.Argument.IsNull(construction, nameof(construction));
        ThrowIf.Argument.IsNull(name, nameof(name));
        ThrowIf.Precondition.Failed(construction.CanRename, "Only a new construction is renamed");
        // Goes through the set from SelectCoincidingLevels, so a level shown in several insertions
        // gets the same name everywhere.
        foreach (ProposedConstruction coincidingLevel in construction.SelectCoincidingLevels())
        {
            coincidingLevel.Rename(name);
        }
    }

    /// <summary>
    /// Sets the number of a new construction together with its coinciding levels
    /// </summary>
    public void SetNumber(ProposedConstruction construction, string number)
    {
        ThrowIf.Argument.IsNull(construction, nameof(construction));
        ThrowIf.Argument.IsNull(number, nameof(number));
        ThrowIf.Precondition.Failed(construction.CanRename, "Only a new construction is renumbered");
        foreach (ProposedConstruction coincidingLevel in construction.SelectCoincidingLevels())
        {
            coincidingLevel.SetNumber(number);
        }
    }

    /// <summary>
    /// Tells whether a shown construction has no name
    /// </summary>
    public bool HasUnnamedConstruction()
    {
        Stack<ProposedConstruction> stack = new(_shownTops);
        while (stack.TryPop(out ProposedConstruction? construction))
        {
            if (string.IsNullOrWhiteSpace(construction.Name)) return true;
            foreach (ProposedConstruction child in construction.Children)
            {
                if (!child.IsOfOtherInsertion(construction)) stack.Push(child);
            }
        }
        return false;
    }

    /// <summary>
    /// Builds the command that converts the old buildings and levels as proposed
    /// </summary>
    public ConvertOldBuildingsAndLevelsCommand BuildCommand()
    {
        // A construction without a name blocks building the command, so callers check
        // HasUnnamedConstruction first.
        ThrowIf.Precondition.Failed(!HasUnnamedConstruction(), "Every new construction has a name");
        // The cast to IReadOnlyList changes the type only, so ToReadOnly can wrap the nested
        // lists.
        IReadOnlyList<IReadOnlyList<ProposedConstruction>> insertionsOfRepeatedProducts = _insertionsOfRepeatedProducts;
        return ConvertOldBuildingsAndLevelsCommandBuilder.Build(_products, _tops, _existingConstructions.ToReadOnly(),
           insertionsOfRepeatedProducts.ToReadOnly(), _site, _siteLayout, _typicalLevelsProposal.TypicalLevels.ToReadOnly());
    }

    /// <summary>
    /// Binds the old buildings with the proposed constructions, proposes the new constructions
    /// of the old buildings and the old levels and analyzes the new tree
    /// </summary>
    [MemberNotNull(nameof(_placements))]
    void ProposeInitialTree()
    {
        OldBuildingAndLevelAssignment assignment = new(GetOrAddSiteAround);
        // Must run first so that products with existing roots have their constructions before the
        // buildings are laid out.
        assignment.CreateAndAssignToExistingRoots(_products);
        OldBuildingLayout.Place(_products, _existingConstructions.ToReadOnly(), _tops);
        // Old levels are added only after OldBuildingLayout.Place has put the old buildings into
        // constructions.
        assignment.AddOldLevelsToOwners(_products);
        // Roots must exist before SeparateForSite reads _siteLayout conflicts. The tree must be
        // refreshed before counting and before choosing level products, because those walk
        // _shownTops.
        RecalculateRoots();
        SeparateForSite();
        RefreshTree();
        CountConstructions();
        List<ProposedConstruction> levels = SelectNewLevelsInTreeOrder();
        _existingLevelProductsProposal.Propose(levels);
        _typicalLevelsProposal.Propose(levels);
    }

    /// <summary>
    /// Gets the site the building is placed in, creating it and replacing the building with it
    /// when the building is not yet in one
    /// </summary>
    ProposedConstruction GetOrAddSiteAround(ProposedConstruction rootBuilding)
    {
        ProposedConstruction? site = rootBuilding.Parent;
        if (site is not null) return site;
        // A building with no parent must be a top, so the site takes its slot in _tops and the
        // order stays the same.
        int index = _tops.IndexOf(rootBuilding);
        ThrowIf.Invariant.Failed(index >= 0, "A root building replaced by a site is a top construction");
        site = ProposedConstruction.NewSiteAround(rootBuilding);
        _tops[index] = site;
        return site;
    }

    /// <summary>
    /// Places the roots again, refreshes the shown tree, recounts the constructions and refreshes
    /// the level products
    /// </summary>
    void Recalculate()
    {
        RecalculateRoots();
        RefreshTree();
        CountConstructions();
        // Goes last because it reads the coinciding-level groups and the shown tree rebuilt just
        // above.
        RefreshLevelProducts();
    }

    /// <summary>
    /// Refreshes the shown tops and the children of the new tops and of the existing
    /// constructions, groups the coinciding levels and shows new children in all insertions of
    /// repeated products.
    /// </summary>
    void RefreshTree()
    {
        _shownTops.Clear();
        if (_siteLayout is not null)
        {
            _site.ReplaceChildren(_siteLayout.Tops.ToReadOnly());
            _shownTops.Add(_site);
        }
        HashSet<ProposedConstruction> existingSiteLevelTops = _placements.SelectTopsOfProductsInConversion(_products);
        foreach (ProposedConstruction top in _tops)
        {
            // A top laid out in the site is shown only under the site. An existing top is shown
            // only if a converted product's roots lie in it.
            if (_siteLayout?.ContainsTop(top) != true && (!top.IsExisting || existingSiteLevelTops.Contains(top))) _shownTops.Add(top);
        }
        foreach (ProposedConstruction top in _tops)
        {
            if (!top.IsExisting) RefreshChildrenWithAddedBuildings(top);
        }
        foreach (ProposedConstruction construction in _existingConstructions)
        {
            RefreshChildrenWithAddedBuildings(construction);
        }
        // Grouping needs the refreshed children. Showing children in all insertions needs the
        // groups, because it uses FirstOfCoincidingLevels.
        GroupCoincidingLevels();
        ShowNewChildrenInAllInsertions();
    }

    /// <summary>
    /// Moves an old level out of its proposed construction into another level. A proposed level
    /// that ceased containing old levels goes away.
    /// </summary>
    static void MoveOldLevel(ReplacedOldBuildingOrLevel oldLevel, ProposedConstruction targetLevel)
    {
        ProposedConstruction owner = oldLevel.Construction!;
        owner.RemoveReplacedOldLevel(oldLevel);
        // The same rule as RemoveOldLevelsFromConstructions: an emptied new level is removed, an
        // existing one stays.
        if (!owner.IsExisting && owner.ReplacedOldBuildingsOrLevels.Count == 0) owner.Owner.RemoveLevel(owner);
        targetLevel.AddReplacedOldLevel(oldLevel);
    }

    /// <summary>
    /// Resets the level products of divergent coinciding levels and refreshes the proposed
    /// existing level products and typical levels
    /// </summary>
    void RefreshLevelProducts()
    {
        ResetLevelProductOfDivergentCoincidingLevels();
        List<ProposedConstruction> levels = SelectNewLevelsInTreeOrder();
        _existingLevelProductsProposal.KeepFitting(levels);
        _typicalLevelsProposal.Refresh(levels);
    }

    /// <summary>
    /// Selects the new levels in the order in which they appear in the shown tree
    /// </summary>
    List<ProposedConstruction> SelectNewLevelsInTreeOrder()
    {
        List<ProposedConstruction> levels = new();
        Stack<ProposedConstruction> stack = new();
        // The tops are pushed in reverse and children likewise, so levels come out in the order
        // the tree shows them, depth first.
        for (int i = _shownTops.Count - 1; i >= 0; i--)
        {
            stack.Push(_shownTops[i]);
        }
        while (stack.Count > 0)
        {
            ProposedConstruction construction = stack.Pop();
            if (construction.IsNewLevel) levels.Add(construction);
            for (int i = construction.Children.Count - 1; i >= 0; i--)
            {
                ProposedConstruction child = construction.Children[i];
                if (!child.IsOfOtherInsertion(construction)) stack.Push(child);
            }
        }
        return levels;
    }

    /// <summary>
    /// Refreshes the children of a construction and of the added buildings acquired by it
    /// </summary>
    static void RefreshChildrenWithAddedBuildings(ProposedConstruction construction)
    {
        construction.RefreshChildren();
        foreach (ProposedConstruction addedBuilding in construction.AddedBuildings)
        {
            addedBuilding.RefreshChildren();
        }
    }

    /// <summary>
    /// Resets the level products of the first of coinciding levels when the levels of its group
    /// have different typical levels or existing level products
    /// </summary>
    void ResetLevelProductOfDivergentCoincidingLevels()
    {
        foreach (CoincidingLevels coincidingLevels in _coincidingLevelGroups)
        {
            ProposedConstruction firstLevel = coincidingLevels.Levels[0];
            if (coincidingLevels.Levels.Any(level => !ReferenceEquals(level.TypicalLevel, firstLevel.TypicalLevel)
               || !ReferenceEquals(level.ExistingLevelProduct, firstLevel.ExistingLevelProduct)))
            {
                // Only the first level is reset. The ReferenceEquals test also compares each level
                // with itself, which never counts as a difference.
                firstLevel.SetLevelProduct(null, null);
            }
        }
    }

    /// <summary>
    /// Groups anew the coinciding levels of the insertions of every repeated product
    /// </summary>
    void GroupCoincidingLevels()
    {
        foreach (CoincidingLevels coincidingLevels in _coincidingLevelGroups)
        {
            foreach (ProposedConstruction level in coincidingLevels.Levels.ToReadOnly())
            {
                // The old group links are cleared first, so a level no longer coinciding does not
                // keep a stale group.
                level.CoincidingLevels = null;
            }
        }
        _coincidingLevelGroups.Clear();
        foreach (List<ProposedConstruction> insertions in _insertionsOfRepeatedProducts)
        {
            GroupCoincidingLevelsOfInsertions(insertions);
        }
    }

    /// <summary>
    /// Groups the coinciding levels of the new insertions of a repeated product
    /// </summary>
    void GroupCoincidingLevelsOfInsertions(ReadOnlyList<ProposedConstruction> insertions)
    {
        List<ProposedConstruction> ownedLevels = new();
        foreach (ProposedConstruction insertion in insertions)
        {
            foreach (ProposedConstruction level in insertion.OwnedLevels.ToReadOnly())
            {
                if (!level.IsExisting)
                {
                    // A new level with no old levels would have been removed, so finding one here
                    // means the tree is inconsistent.
                    ThrowIf.Invariant.Failed(level.ReplacedOldBuildingsOrLevels.Count > 0, "A new level replaces old levels");
                    ownedLevels.Add(level);
                }
            }
        }
        // Sorted into tree order so that each group's first level, and so the name shown for it,
        // comes first in the tree.
        ownedLevels.Sort(ProposedConstruction.CompareLevelsInTreeOrder);
        List<CoincidingLevels> groups = new();
        foreach (ProposedConstruction level in ownedLevels)
        {
            if (!TryAddToCoincidingLevels(groups, level))
            {
                groups.Add(new CoincidingLevels(level));
            }
        }
        foreach (CoincidingLevels group in groups)
        {
            // A group of one level does not coincide with anything and gets no group.
            if (group.Levels.Count >= 2)
            {
                foreach (ProposedConstruction level in group.Levels.ToReadOnly())
                {
                    level.CoincidingLevels = group;
                }
                _coincidingLevelGroups.Add(group);
            }
        }
    }

    /// <summary>
    /// Shows the new levels and the added buildings of the insertions of a repeated product in
    /// every of its insertions
    /// </summary>
    void ShowNewChildrenInAllInsertions()
    {
        List<ProposedConstruction> newBuildings = new();
        List<ProposedConstruction> newOwnedLevels = new();
        HashSet<ProposedConstruction> knownOwnerBuildings = new();
        List<ProposedConstruction> missingBuildings = new();
        foreach (List<ProposedConstruction> insertions in _insertionsOfRepeatedProducts)
        {
            newBuildings.Clear();
            newOwnedLevels.Clear();
            foreach (ProposedConstruction insertion in insertions)
            {
                // Despite its name, this list holds the added buildings of every insertion, and
                // newBuildings holds the first of each group of new levels.
                newOwnedLevels.AddRange(insertion.AddedBuildings);
                foreach (ProposedConstruction level in insertion.OwnedLevels.ToReadOnly())
                {
                    if (!level.IsExisting && ReferenceEquals(level.FirstOfCoincidingLevels, level)) newBuildings.Add(level);
                }
            }
            if (newBuildings.Count == 0 && newOwnedLevels.Count == 0) continue;
            foreach (ProposedConstruction insertion in insertions)
            {
                knownOwnerBuildings.Clear();
                missingBuildings.Clear();
                foreach (ProposedConstruction level in insertion.OwnedLevels.ToReadOnly())
                {
                    if (!level.IsExisting) knownOwnerBuildings.Add(level.FirstOfCoincidingLevels);
                }
                foreach (ProposedConstruction building in newBuildings)
                {
                    if (!knownOwnerBuildings.Contains(building)) missingBuildings.Add(building);
                }
                // An insertion is refreshed only if it lacks one of the levels or has fewer added
                // buildings than all insertions together.
                if (missingBuildings.Count > 0 || newOwnedLevels.Count > insertion.AddedBuildings.Count)
                {
                    insertion.RefreshChildren(newOwnedLevels, missingBuildings);
                }
            }
        }
    }

    /// <summary>
    /// Adds the level to the first group that accepts it and tells whether one did
    /// </summary>
    static bool TryAddToCoincidingLevels(ReadOnlyList<CoincidingLevels> groups, ProposedConstruction level)
    {
        foreach (CoincidingLevels group in groups)
        {
            if (group.TryAdd(level)) return true;
        }
        return false;
    }

    /// <summary>
    /// Converts the analysis into mutable products and indexes them for navigation.
    /// The products are ordered by their names.
    /// </summary>
    static ConstantList<ProposedProduct> CreateProducts(OldBuildingsAndLevelsAnalysis analysis)
    {
        List<AnalyzedProduct> sortedProducts = new(analysis.AnalyzedProducts.Count);
        foreach (AnalyzedProduct analyzedProduct in analysis.AnalyzedProducts)
        {
            sortedProducts.Add(analyzedProduct);
        }
        // Ties in name are broken by id, so the order is fixed and each product's index from
        // productBuilder.Count stays stable.
        sortedProducts.Sort((left, right) => ProductNameOrder.Compare(left.Name, left.Id, right.Name, right.Id));
        ConstantList<ProposedProduct>.Builder productBuilder = ConstantList.CreateBuilder<ProposedProduct>(sortedProducts.Count);
        Dictionary<ProductId, ProposedProduct> productById = new();
        foreach (AnalyzedProduct analyzedProduct in sortedProducts)
        {
            ProposedProduct product = new(analyzedProduct, productBuilder.Count);
            productBuilder.Add(product);
            // Add throws on a duplicate id, so the analysis must give each product one id.
            productById.Add(product.Id, product);
        }
        ConstantList<ProposedProduct> products = productBuilder.MoveToConstant();
        foreach (ProposedProduct product in products)
        {
            // Runs after all products exist, because defining insertions look up other products by
            // id.
            DefiningInsertions.AddToProduct(product, productById);
        }
        return products;
    }

    /// <summary>
    /// Selects the existing constructions of the same products inserted from every position,
    /// so that the new constructions of one product inserted from many positions can be shown in all of them
    /// </summary>
    static List<List<ProposedConstruction>> SelectInsertionsOfRepeatedProducts(ReadOnlyList<ProposedConstruction> existingConstructions)
    {
        Dictionary<ProductId, List<ProposedConstruction>> existingConstructionsByProduct = new();
        List<List<ProposedConstruction>> insertionsOfRepeatedProducts = new();
        foreach (ProposedConstruction construction in existingConstructions)
        {
            ThrowIf.Invariant.Failed(construction.TryGetExistingProduct(out ProductId product), "An existing construction has a product");
            if (!existingConstructionsByProduct.TryGetValue(product, out List<ProposedConstruction>? insertions))
            {
                insertions = new List<ProposedConstruction>();
                existingConstructionsByProduct.Add(product, insertions);
            }
            insertions.Add(construction);
            // A list is recorded only when it gets its second entry, so it is added once and then
            // keeps growing through the shared reference.
            if (insertions.Count == 2) insertionsOfRepeatedProducts.Add(insertions);
        }
        return insertionsOfRepeatedProducts;
    }
}
