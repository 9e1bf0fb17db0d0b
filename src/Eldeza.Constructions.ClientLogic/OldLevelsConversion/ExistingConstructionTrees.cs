/*
 * Builds trees of proposed constructions from the existing construction products of an old
 * buildings and levels analysis, then derives the level products and the root place of each
 * proposed product. Build indexes the existing products and grows one tree per top with a
 * depth-first walk of each product's child insertions. It then collects and names, in tree order,
 * the Levels products met inside product trees. A product can be placed several times, so the
 * first construction made for each product and the set of repeated products are kept for
 * AssignExistingRoots. For a repeated root, AssignExistingRoots follows the product's insertion
 * owners, through chains of them if needed, to find which copy an owner maps the product to, and
 * falls back to the first copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

/// <summary>
/// Instances come only from Build, since the constructor is private. The collections below are
/// filled during Build, and AssignExistingRoots only reads them.
/// </summary>
internal sealed class ExistingConstructionTrees
{
    /// <summary>
    /// Filled by CollectLevelProducts with one entry per distinct Levels product, in the order its
    /// first construction appears in _constructions.
    /// </summary>
    private readonly List<ExistingLevelProduct> _levelProducts = [];
    /// <summary>
    /// Lookup of the analysis's existing products; the constructor's Add throws if two of them
    /// share an Id.
    /// </summary>
    private readonly Dictionary<ProductId, ExistingConstructionProduct> _existingConstructionProductById = [];
    /// <summary>
    /// Holds the first construction created for each product. AddTopTree also uses it to tell
    /// whether a product already has a place, so a later top is made only for a product not yet
    /// placed.
    /// </summary>
    private readonly Dictionary<ProductId, ProposedConstruction> _firstConstructionByProduct = [];
    /// <summary>
    /// Products that CreateConstruction built more than once; only their roots need the
    /// insertion-owner search in FindRootPlace.
    /// </summary>
    private readonly HashSet<ProductId> _repeatedProducts = [];
    private readonly List<ProposedConstruction> _tops = [];
    /// <summary>
    /// Every construction in pre-order: each top, followed by its descendants in the order of the
    /// products' child lists.
    /// </summary>
    private readonly List<ProposedConstruction> _constructions = [];

    private ExistingConstructionTrees(OldBuildingsAndLevelsAnalysis analysis)
    {
        foreach (ExistingConstructionProduct existingConstructionProduct in analysis.ExistingConstructionProducts)
        {
            _existingConstructionProductById.Add(existingConstructionProduct.Id, existingConstructionProduct);
        }
    }

    internal IReadOnlyList<ExistingLevelProduct> LevelProductsInTreeOrder => _levelProducts;

    /// <summary>
    /// For each level product, holds both its own name (passed through ObjectNames.OrUntitled) and
    /// the name given by NameLevelProducts; the set keeps a single copy when the two are equal.
    /// </summary>
    internal ConstantSet<string> LevelProductNames { get; private set; }

    internal IReadOnlyList<ProposedConstruction> Tops => _tops;

    internal IReadOnlyList<ProposedConstruction> Constructions => _constructions;

    /// <summary>
    /// The call order matters, because CollectLevelProducts reads _constructions, which AddTopTrees
    /// fills.
    /// </summary>
    internal static ExistingConstructionTrees Build(OldBuildingsAndLevelsAnalysis analysis, ReadOnlyList<ProposedProduct> products)
    {
        Guard.ThrowIf.Argument.IsNull(analysis);
        Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));

        ExistingConstructionTrees trees = new(analysis);
        trees.AddTopTrees(analysis.ExistingConstructionProducts, products);
        trees.CollectLevelProducts();
        return trees;
    }

    /// <summary>
    /// Creates tops in three passes. Because AddTopTree ignores products that are already placed,
    /// each pass covers only what the earlier passes did not reach.
    /// </summary>
    private void AddTopTrees(ConstantList<ExistingConstructionProduct> existingConstructions, ReadOnlyList<ProposedProduct> products)
    {
        // A product that is a child anywhere cannot be a top in the first two passes.
        HashSet<ProductId> constructionsInsideOtherConstructions = [];
        foreach (ExistingConstructionProduct existingConstructionProduct in existingConstructions)
        {
            foreach (ExistingConstructionInsertion child in existingConstructionProduct.Children)
            {
                constructionsInsideOtherConstructions.Add(child.Product);
            }
        }

        // rootProducts gets every root, even one nested in another construction, since it later
        // decides which places count as inside a product tree. rootInsertions keeps only roots
        // that are nobody's child, in product order.
        HashSet<ProductId> rootProducts = [];
        List<ExistingConstructionInsertion> rootInsertions = [];
        foreach (ProposedProduct product in products)
        {
            if (product.AnalyzedProduct.TryGetRootConstruction(out ExistingConstructionInsertion root))
            {
                rootProducts.Add(root.Product);

                if (!constructionsInsideOtherConstructions.Contains(root.Product))
                {
                    rootInsertions.Add(root);
                }
            }
        }

        // Roots whose product is not among the existing constructions are dropped here.
        foreach (ExistingConstructionInsertion root in rootInsertions)
        {
            if (_existingConstructionProductById.TryGetValue(root.Product, out ExistingConstructionProduct product))
            {
                AddTopTree(product, root.Name, root.Number, rootProducts);
            }
        }

        AddTopTreesEnclosingRoots(existingConstructions, constructionsInsideOtherConstructions, rootProducts);

        // Anything still unplaced is a child only of other unplaced products, so every chain of
        // parents above it ends in a cycle of insertions, such as A inside B inside A. The first
        // such product met becomes a top, and its walk places the rest. AddTopTree returns null
        // for those, so only new tops are marked.
        foreach (ExistingConstructionProduct existingConstruction in existingConstructions)
        {
            ProposedConstruction top = AddTopTree(existingConstruction, string.Empty, string.Empty, rootProducts);
            top?.MarkAsTopOfInsertionCycle();
        }
    }

    private void AddTopTreesEnclosingRoots(
        ConstantList<ExistingConstructionProduct> existingConstructions,
        ReadOnlySet<ProductId> childProducts,
        ReadOnlySet<ProductId> rootProducts)
    {
        // Products that are nobody's child and that the first pass left unplaced.
        List<ExistingConstructionProduct> roots = [];
        foreach (ExistingConstructionProduct existingConstruction in existingConstructions)
        {
            if (!childProducts.Contains(existingConstruction.Id) && !_firstConstructionByProduct.ContainsKey(existingConstruction.Id))
            {
                roots.Add(existingConstruction);
            }
        }

        // Sorting by ProductNameOrder on name and Id makes the tops of this pass independent of
        // the analysis's list order.
        roots.Sort((left, right) => ProductNameOrder.Compare(left.Name, left.Id, right.Name, right.Id));

        foreach (ExistingConstructionProduct root in roots)
        {
            // These tops take the product's own name and an empty number, as no insertion names
            // them.
            AddTopTree(root, root.Name, string.Empty, rootProducts);
        }
    }

    /// <summary>
    /// Returns null and creates nothing when the product already has a construction. Otherwise it
    /// builds the whole tree under a new top with a depth-first walk and returns the top; every
    /// walked insertion whose product is known and does not close a cycle gets its own
    /// construction.
    /// </summary>
    private ProposedConstruction AddTopTree(ExistingConstructionProduct existing, string name, string number, ReadOnlySet<ProductId> rootProducts)
    {
        if (_firstConstructionByProduct.ContainsKey(existing.Id))
        {
            return null;
        }

        ProposedConstruction top = CreateConstruction(existing, Optional<ProductInstanceId>.None, name, number);
        _tops.Add(top);
        PlaceInTree rootPlace = PlaceInTree.OfTop(top, existing, rootProducts.Contains(existing.Id));
        AddToTree(rootPlace, top);

        // Each entry keeps the parent's PlaceInTree, so the child inherits the accumulated
        // placements and the ancestor chain used for cycle checks.
        Stack<(PlaceInTree Parent, ExistingConstructionInsertion Child)> childrenToAdd = [];
        PushChildren(childrenToAdd, rootPlace);

        while (childrenToAdd.TryPop(out (PlaceInTree Parent, ExistingConstructionInsertion Child) childToAdd))
        {
            PlaceInTree parent = childToAdd.Parent;
            ExistingConstructionInsertion insertion = childToAdd.Child;

            // An insertion of a product already on the path from the top down to this parent is
            // dropped together with its subtree, which stops the walk on cyclic insertions.
            if (parent.ClosesInsertionCycle(insertion.Product))
            {
                continue;
            }

            // Insertions of products missing from the analysis are skipped together with
            // everything below them.
            if (_existingConstructionProductById.TryGetValue(insertion.Product, out ExistingConstructionProduct childProduct))
            {
                ProposedConstruction child = CreateConstruction(childProduct, insertion.Id, insertion.Name, insertion.Number);
                parent.Construction.AddExistingChild(child);
                PlaceInTree childPlace
                    = parent.PlaceChild(child, childProduct, insertion.PlacementInParent, rootProducts.Contains(insertion.Product));
                AddToTree(childPlace, top);
                PushChildren(childrenToAdd, childPlace);
            }
        }

        return top;
    }

    /// <summary>
    /// Appends the construction to _constructions in visiting order and records its parent, its top
    /// and its placements relative to the top and to the nearest Building construction above.
    /// </summary>
    private void AddToTree(PlaceInTree place, ProposedConstruction top)
    {
        ProposedConstruction construction = place.Construction;
        _constructions.Add(construction);
        construction.SetExistingPosition(
            place.Parent?.Construction, top, place.PlacementInTop, place.NearestLevelsOwnerAbove, place.PlacementInNearestLevelsOwnerAbove);

        // A place counts as inside a product tree when it, or any ancestor, is the root of some
        // proposed product (see PlaceChild).
        if (!place.IsInProductTree)
        {
            construction.MarkAsOutsideProductTrees();
        }

        // A Levels construction registers as a level on the nearest Building construction above
        // it. A top, or any Levels construction with no Building above, registers nowhere.
        bool isDistinctPlacedLevel = construction.Kind == ConstructionKind.Levels && place.NearestLevelsOwnerAbove != null;
        if (isDistinctPlacedLevel)
        {
            place.NearestLevelsOwnerAbove.AddLevel(construction);
        }
    }

    /// <summary>
    /// Pushes in reverse so that popping yields children in list order. For children [X, Y, Z], the
    /// pushes are Z, Y, X, so X and its whole subtree are walked before Y.
    /// </summary>
    private static void PushChildren(Stack<(PlaceInTree Parent, ExistingConstructionInsertion Child)> childrenToAdd, PlaceInTree parent)
    {
        ConstantList<ExistingConstructionInsertion> children = parent.Product.Children;
        for (int i = children.Count - 1; i >= 0; i--)
        {
            childrenToAdd.Push((parent, children[i]));
        }
    }

    /// <summary>
    /// Every call makes a new construction. A second or later one for the same product is only
    /// noted in _repeatedProducts, and the first stays in _firstConstructionByProduct.
    /// </summary>
    private ProposedConstruction CreateConstruction(
        ExistingConstructionProduct existing, Optional<ProductInstanceId> insertion, string name, string number)
    {
        ProposedConstruction construction = ProposedConstruction.Existing(existing.Id, existing.Kind, insertion, name, number);
        if (!_firstConstructionByProduct.TryAdd(existing.Id, construction))
        {
            _repeatedProducts.Add(existing.Id);
        }

        return construction;
    }

    /// <summary>
    /// Level products are the distinct Levels products found inside product trees. Each is taken at
    /// its first construction in _constructions, which fixes both the tree order and the owner used
    /// for naming.
    /// </summary>
    private void CollectLevelProducts()
    {
        List<(ProposedConstruction LevelsConstruction, ProductId Product)> firstInsertions = [];
        HashSet<ProductId> collectedProducts = [];
        foreach (ProposedConstruction construction in _constructions)
        {
            // collectedProducts.Add comes last in the condition, so only a qualifying construction
            // claims its product. A product first seen outside product trees can still be taken
            // later from inside one.
            if (construction.Kind == ConstructionKind.Levels && !construction.IsOutsideProductTrees
                && construction.TryGetExistingProduct(out ProductId product) && collectedProducts.Add(product))
            {
                firstInsertions.Add((construction, product));
            }
        }

        // The returned names follow the order of firstInsertions, so index i pairs each product
        // with its name.
        List<string> levelProductNames = NameLevelProducts(firstInsertions);

        ConstantSet<string>.Builder levelProductNameSet = ConstantSet.CreateBuilder<string>(0);
        for (int i = 0; i < firstInsertions.Count; i++)
        {
            ProductId product = firstInsertions[i].Product;
            ExistingConstructionProduct productData = _existingConstructionProductById[product];
            CustomOptionSet options = CustomOptionSet.OfProduct(productData.CustomOptions);
            // Products inside are computed over the product's child insertions, not over the
            // constructions placed in the trees.
            ConstantSet<ProductId> productsInside = SelectProductsInside(product);
            _levelProducts.Add(new ExistingLevelProduct(product, levelProductNames[i], options, productsInside));
            levelProductNameSet.Add(ObjectNames.OrUntitled(productData.Name));
            levelProductNameSet.Add(levelProductNames[i]);
        }

        LevelProductNames = levelProductNameSet.MoveToConstant();
    }

    /// <summary>
    /// Gathers every product reachable below the given one through child insertions, at any depth.
    /// A product is pushed only the first time it is added, so cycles end, and inside a cycle the
    /// product itself can end up in the result. Children unknown to the analysis are included but
    /// not expanded.
    /// </summary>
    private ConstantSet<ProductId> SelectProductsInside(ProductId product)
    {
        if (_existingConstructionProductById[product].Children.Count == 0)
        {
            return ConstantSet<ProductId>.Empty;
        }

        HashSet<ProductId> productsInside = [];
        Stack<ProductId> remaining = [];
        remaining.Push(product);
        while (remaining.Count > 0)
        {
            if (_existingConstructionProductById.TryGetValue(remaining.Pop(), out ExistingConstructionProduct productData))
            {
                foreach (ExistingConstructionInsertion child in productData.Children)
                {
                    if (productsInside.Add(child.Product))
                    {
                        remaining.Push(child.Product);
                    }
                }
            }
        }

        return productsInside.ToConstantSet(productInside => productInside);
    }

    /// <summary>
    /// A name used by one level product stays as it is. A repeated name gets a parenthesized
    /// qualifier: the owner's name when that name and owner pair is unique, otherwise its running
    /// number among products with that name. Example: three products named Level with owners B1, B1
    /// and B2 become Level (1), Level (2) and Level (B2), and the third still uses up number 3.
    /// </summary>
    private List<string> NameLevelProducts(ReadOnlyList<(ProposedConstruction LevelsConstruction, ProductId Product)> firstInsertions)
    {
        List<string> allNames = new(firstInsertions.Count);
        // Names are compared ordinally, so names that differ only in case count as different.
        Dictionary<string, int> nameUsage = new(StringComparer.Ordinal);
        Dictionary<(string Name, string Owner), int> nameAndOwnerUsage = [];
        foreach ((ProposedConstruction firstInsertion, ProductId product) in firstInsertions)
        {
            string name = ObjectNames.OrUntitled(_existingConstructionProductById[product].Name);
            allNames.Add(name);
            nameUsage[name] = nameUsage.GetValueOrDefault(name) + 1;
            ProposedConstruction owner = firstInsertion.Owner;
            // Products without an owner are left out of the pair counts, and with a repeated name
            // they always get a number.
            if (owner != null)
            {
                (string Name, string Owner) nameAndOwner = (name, owner.Name);
                nameAndOwnerUsage[nameAndOwner] = nameAndOwnerUsage.GetValueOrDefault(nameAndOwner) + 1;
            }
        }

        List<string> qualifiedNames = new(firstInsertions.Count);
        Dictionary<string, int> qualifierUsage = new(StringComparer.Ordinal);
        for (int i = 0; i < firstInsertions.Count; i++)
        {
            string name = allNames[i];
            if (nameUsage[name] == 1)
            {
                qualifiedNames.Add(name);
                continue;
            }

            // The running number advances for every repeated name, even when the owner's name ends
            // up as the qualifier.
            int duplicateIndex = qualifierUsage.GetValueOrDefault(name) + 1;
            qualifierUsage[name] = duplicateIndex;
            ProposedConstruction owner = firstInsertions[i].LevelsConstruction.Owner;
            bool isUniqueNameAndOwner = owner != null && nameAndOwnerUsage[(name, owner.Name)] == 1;
            // The number is formatted with the current culture.
            string qualifier = isUniqueNameAndOwner ? owner.Name : duplicateIndex.ToString(CultureInfo.CurrentCulture);
            qualifiedNames.Add(QualifyName(name, qualifier));
        }

        return qualifiedNames;
    }

    /// <summary>
    /// Marks the parenthesized pattern for localization tools as text not to translate.
    /// </summary>
    [Localizable(false)]
    private static string QualifyName(string name, string qualifier) => $"{name} ({qualifier})";

    /// <summary>
    /// Gives each proposed product that has a root insertion the construction standing for that
    /// root, when one is found. rootPlaceByProduct caches results, null ones included, across all
    /// products, so an owner resolved for one product is not searched again.
    /// </summary>
    internal void AssignExistingRoots(ReadOnlyList<ProposedProduct> products)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));

        Dictionary<ProposedProduct, ProposedConstruction> rootPlaceByProduct = [];
        foreach (ProposedProduct product in products)
        {
            if (product.AnalyzedProduct.TryGetRootConstruction(out ExistingConstructionInsertion rootInsertion))
            {
                ProposedConstruction rootPlace = FindRootPlace(product, rootPlaceByProduct);
                // A null place means the root product is unknown or was never placed, and the
                // product is left without an existing root.
                if (rootPlace != null)
                {
                    product.SetExistingRoot(rootInsertion, rootPlace);
                }
            }
        }
    }

    /// <summary>
    /// Takes the fast path when the root is cached, absent, or placed once. For a repeated root, it
    /// runs a depth-first search over insertion owners on an explicit stack. An owner whose own
    /// root is also repeated is pushed as a new search. When a search finishes, its result goes to
    /// the search below it, which then tries to map its product into that owner's root place.
    /// </summary>
    private ProposedConstruction FindRootPlace(
        ProposedProduct product,
        Dictionary<ProposedProduct, ProposedConstruction> rootPlaceByProduct)
    {
        if (TryGetRootPlaceWithoutInsertionOwners(product, rootPlaceByProduct, 0, out ProposedConstruction fastRootPlace, out RootPlaceSearch search))
        {
            return fastRootPlace;
        }

        Stack<RootPlaceSearch> openSearches = [];
        // Holds the products now on the stack with their depth, which equals their stack index (0
        // for the product asked about). An owner already on the stack is thus seen as a cycle
        // instead of being pushed again.
        Dictionary<ProposedProduct, int> searchDepthByProduct = [];
        openSearches.Push(search);
        searchDepthByProduct.Add(product, search.Depth);

        while (true)
        {
            RootPlaceSearch currentSearch = openSearches.Peek();
            // A search stops opening owners once it has a mapped place.
            if (currentSearch.MappedPlace == null
                && TryStartInsertionOwnerSearch(currentSearch, rootPlaceByProduct, searchDepthByProduct, openSearches.Count,
                    out RootPlaceSearch insertionOwnerSearch))
            {
                openSearches.Push(insertionOwnerSearch);
                searchDepthByProduct.Add(insertionOwnerSearch.Product, insertionOwnerSearch.Depth);
                continue;
            }

            openSearches.Pop();
            searchDepthByProduct.Remove(currentSearch.Product);
            currentSearch.Finish(rootPlaceByProduct);
            // The bottom search has depth 0, and skipped depths are never below 0, so it is never
            // incomplete. Its result is always cached and falls back to the first place.
            if (!openSearches.TryPeek(out RootPlaceSearch ownerSearch))
            {
                return currentSearch.Result;
            }

            ownerSearch.AcceptInsertionOwnerSearchResult(currentSearch);
        }
    }

    /// <summary>
    /// Walks the search's remaining owners. The position is kept in the search, so after a nested
    /// search returns, the next call resumes with the following owner. Returns true with a new
    /// search when an owner's own root needs one, and false when the owners run out or a mapped
    /// place was found.
    /// </summary>
    private bool TryStartInsertionOwnerSearch(
        RootPlaceSearch search,
        Dictionary<ProposedProduct, ProposedConstruction> rootPlaceByProduct,
        ReadOnlyDictionary<ProposedProduct, int> searchDepthByProduct,
        int insertionOwnerSearchDepth,
        [NotNullWhen(true)] out RootPlaceSearch insertionOwnerSearch)
    {
        while (search.TryTakeNextInsertionOwner(out ProposedProduct insertionOwner))
        {
            // An owner without a root, or one that maps this product to no construction, cannot
            // show which copy is meant.
            if (!insertionOwner.AnalyzedProduct.TryGetRootConstruction(out ExistingConstructionInsertion insertionOwnerRootInsertion)
                || !TryGetMappedConstruction(insertionOwner, search.Product, out ProductInstanceId mappedConstruction))
            {
                continue;
            }

            // An owner already on the stack would close a cycle. Its depth is recorded so that, if
            // the owner sits below this search, this search's result is not cached.
            if (searchDepthByProduct.TryGetValue(insertionOwner, out int searchDepth))
            {
                search.RegisterSkippedInsertionOwner(searchDepth);
                continue;
            }

            // The owner's root insertion and mapped construction are stored first because the
            // mapped place is computed from them, either right away or when the nested search
            // returns.
            search.SetInsertionOwnerInSearch(insertionOwnerRootInsertion, mappedConstruction);
            if (!TryGetRootPlaceWithoutInsertionOwners(
                insertionOwner,
                rootPlaceByProduct,
                insertionOwnerSearchDepth,
                out ProposedConstruction insertionOwnerRootPlace,
                out insertionOwnerSearch))
            {
                return true;
            }

            search.AcceptInsertionOwnerRootPlace(insertionOwnerRootPlace);
            if (search.MappedPlace != null)
            {
                break;
            }
        }

        insertionOwnerSearch = null;
        return false;
    }

    /// <summary>
    /// Returns true with rootPlace set when no owner search is needed: a cached result, a null for
    /// a product with no root or with a root never placed (cached), or the single construction of a
    /// root placed once (cached). Otherwise returns false with a new search that starts from the
    /// root's first place.
    /// </summary>
    private bool TryGetRootPlaceWithoutInsertionOwners(
        ProposedProduct product,
        Dictionary<ProposedProduct, ProposedConstruction> rootPlaceByProduct,
        int searchDepth,
        out ProposedConstruction rootPlace,
        [NotNullWhen(false)] out RootPlaceSearch search)
    {
        search = null;
        if (rootPlaceByProduct.TryGetValue(product, out rootPlace))
        {
            return true;
        }

        if (!product.AnalyzedProduct.TryGetRootConstruction(out ExistingConstructionInsertion rootInsertion)
            || !_firstConstructionByProduct.TryGetValue(rootInsertion.Product, out ProposedConstruction firstPlace))
        {
            rootPlaceByProduct.Add(product, null);
            return true;
        }

        if (!_repeatedProducts.Contains(rootInsertion.Product))
        {
            rootPlace = firstPlace;
            rootPlaceByProduct.Add(product, firstPlace);
            return true;
        }

        search = new RootPlaceSearch(product, rootInsertion.Product, firstPlace, searchDepth);
        return false;
    }

    /// <summary>
    /// Looks for an insertion in the owner's DefiningNestedInsertions that refers to this same
    /// product object (by reference, not by Id) and has a mapped construction; the first match
    /// wins.
    /// </summary>
    private static bool TryGetMappedConstruction(
        ProposedProduct insertionOwner,
        ProposedProduct insertedProduct,
        out ProductInstanceId mappedConstruction)
    {
        foreach (ProposedProductInsertion insertionOwnerInsertion in
            insertionOwner.DefiningNestedInsertions.ToReadOnly())
        {
            if (ReferenceEquals(insertionOwnerInsertion.Product, insertedProduct)
                && insertionOwnerInsertion.TryGetMappedConstruction(out mappedConstruction))
            {
                return true;
            }
        }

        mappedConstruction = default;
        return false;
    }

    /// <summary>
    /// Turns a ProductInstanceId into the construction at that position under rootPlace, returning
    /// null as soon as any step is absent.
    /// </summary>
    private static ProposedConstruction FindPlaceInTree(
        ExistingConstructionInsertion rootInsertion,
        ProposedConstruction rootPlace,
        ProductInstanceId construction)
    {
        // The mapped construction must lie under the same top insertion as the owner's root,
        // otherwise it belongs to another tree.
        if (construction.GetTopInstanceId().DataObjectId != rootInsertion.Id.DataObjectId)
        {
            return null;
        }

        // An empty context means the id names the root insertion itself.
        if (construction.IsContextEmpty)
        {
            return rootPlace;
        }

        ProposedConstruction currentPlace = rootPlace;
        // Follows the path of insertions from the top down, skipping its first entry and matching
        // each step by insertion id among existing children. The id's own insertion is then taken
        // as the last step.
        foreach (RepositoryObjectId insertionId in construction.ContextId.RootPathId.Forward().Skip(1))
        {
            ProposedConstruction child = FindExistingChild(currentPlace, insertionId);
            if (child == null)
            {
                return null;
            }

            currentPlace = child;
        }

        return FindExistingChild(currentPlace, construction.DataObjectId);
    }

    /// <summary>
    /// Returns the first existing child whose insertion has the given data object id, or null.
    /// </summary>
    private static ProposedConstruction FindExistingChild(ProposedConstruction parent, RepositoryObjectId insertionId)
    {
        foreach (ProposedConstruction child in parent.ExistingChildren.ToReadOnly())
        {
            if (child.TryGetExistingInsertion(out ProductInstanceId existingInsertion)
                && existingInsertion.DataObjectId == insertionId)
            {
                return child;
            }
        }

        return null;
    }

    /// <summary>
    /// State of one pending root lookup: the next owner to try, the owner being mapped, the mapped
    /// place found so far, and the smallest depth of any owner skipped because it was already on
    /// the stack.
    /// </summary>
    private sealed class RootPlaceSearch
    {
        private readonly ProductId _rootProduct;
        private readonly ProposedConstruction _firstPlace;
        private int _nextInsertionOwnerPosition;
        /// <summary>
        /// int.MaxValue means no owner has been skipped.
        /// </summary>
        private int SkippedInsertionOwnerDepth { get; set; } = int.MaxValue;
        private ExistingConstructionInsertion _insertionOwnerRootInsertion;
        private ProductInstanceId _mappedConstruction;

        internal RootPlaceSearch(ProposedProduct product, ProductId rootProduct, ProposedConstruction firstPlace, int depth)
        {
            Guard.ThrowIf.Argument.IsNull(product);
            Guard.ThrowIf.Argument.IsStructNotInitialized(rootProduct.IsValid, nameof(rootProduct));
            Guard.ThrowIf.Argument.IsNull(firstPlace);

            Product = product;
            _rootProduct = rootProduct;
            _firstPlace = firstPlace;
            Depth = depth;
        }

        internal ProposedProduct Product { get; }

        internal int Depth { get; }

        internal ProposedConstruction MappedPlace { get; private set; }

        internal ProposedConstruction Result { get; private set; }

        /// <summary>
        /// True when an owner was skipped while a search nearer the bottom of the stack was still
        /// open, so this result depends on a lookup that has not finished yet.
        /// </summary>
        private bool IsIncomplete => SkippedInsertionOwnerDepth < Depth;

        internal bool TryTakeNextInsertionOwner([NotNullWhen(true)] out ProposedProduct insertionOwner)
        {
            if (_nextInsertionOwnerPosition == Product.InsertionOwners.Count)
            {
                insertionOwner = null;
                return false;
            }

            insertionOwner = Product.InsertionOwners[_nextInsertionOwnerPosition];
            _nextInsertionOwnerPosition++;
            return true;
        }

        internal void RegisterSkippedInsertionOwner(int insertionOwnerDepth)
        {
            SkippedInsertionOwnerDepth = Math.Min(SkippedInsertionOwnerDepth, insertionOwnerDepth);
        }

        internal void SetInsertionOwnerInSearch(ExistingConstructionInsertion insertionOwnerRootInsertion, ProductInstanceId mappedConstruction)
        {
            Guard.ThrowIf.Argument.IsNull(insertionOwnerRootInsertion);
            _insertionOwnerRootInsertion = insertionOwnerRootInsertion;
            _mappedConstruction = mappedConstruction;
        }

        internal void AcceptInsertionOwnerRootPlace(ProposedConstruction insertionOwnerRootPlace)
        {
            MappedPlace = FindMappedPlace(insertionOwnerRootPlace);
        }

        internal void AcceptInsertionOwnerSearchResult(RootPlaceSearch insertionOwnerSearch)
        {
            Guard.ThrowIf.Argument.IsNull(insertionOwnerSearch);
            // Carries up the nested search's skipped depth. A complete nested search has reset it
            // to int.MaxValue, so only incomplete ones affect this search.
            RegisterSkippedInsertionOwner(insertionOwnerSearch.SkippedInsertionOwnerDepth);
            AcceptInsertionOwnerRootPlace(insertionOwnerSearch.Result);
        }

        internal void Finish(Dictionary<ProposedProduct, ProposedConstruction> rootPlaceByProduct)
        {
            Guard.ThrowIf.Argument.IsNull(rootPlaceByProduct);

            // An incomplete result keeps any mapped place found, but it neither falls back to the
            // first place nor is cached, so the product is searched again later.
            if (IsIncomplete)
            {
                Result = MappedPlace;
                return;
            }

            Result = MappedPlace ?? _firstPlace;
            rootPlaceByProduct.Add(Product, Result);
            // Reset after caching, so the search below inherits no skipped depth from a complete
            // result.
            SkippedInsertionOwnerDepth = int.MaxValue;
        }

        /// <summary>
        /// A mapped place counts only if its construction comes from this search's root product.
        /// </summary>
        private ProposedConstruction FindMappedPlace(ProposedConstruction insertionOwnerRootPlace)
        {
            if (insertionOwnerRootPlace != null)
            {
                ProposedConstruction mappedPlace = FindPlaceInTree(_insertionOwnerRootInsertion, insertionOwnerRootPlace, _mappedConstruction);
                if (mappedPlace != null && mappedPlace.TryGetExistingProduct(out ProductId product) && product == _rootProduct)
                {
                    return mappedPlace;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Immutable position of one construction during the walk. It holds the placements accumulated
    /// from the top and from the nearest Building construction above, whether the place is inside a
    /// product tree, and a parent link for cycle checks.
    /// </summary>
    private sealed class PlaceInTree
    {
        private PlaceInTree(
            ProposedConstruction construction,
            ExistingConstructionProduct product,
            PlaceInTree parent,
            bool isInProductTree,
            TransformationMatrix placementInTop,
            ProposedConstruction nearestLevelsOwnerAbove,
            TransformationMatrix placementInNearestLevelsOwnerAbove)
        {
            Construction = construction;
            Product = product;
            Parent = parent;
            IsInProductTree = isInProductTree;
            PlacementInTop = placementInTop;
            NearestLevelsOwnerAbove = nearestLevelsOwnerAbove;
            PlacementInNearestLevelsOwnerAbove = placementInNearestLevelsOwnerAbove;
        }

        internal ProposedConstruction Construction { get; }

        internal ExistingConstructionProduct Product { get; }

        internal PlaceInTree Parent { get; }

        internal bool IsInProductTree { get; }

        internal TransformationMatrix PlacementInTop { get; }

        internal ProposedConstruction NearestLevelsOwnerAbove { get; }

        internal TransformationMatrix PlacementInNearestLevelsOwnerAbove { get; }

        internal static PlaceInTree OfTop(ProposedConstruction top, ExistingConstructionProduct product, bool isRootOfProduct)
        {
            Guard.ThrowIf.Argument.IsNull(top);
            Guard.ThrowIf.Argument.IsNull(product);

            // A top is its own reference frame, so both placements are identity and no Building
            // lies above it.
            return new PlaceInTree(top, product, null, isRootOfProduct, TransformationMatrix.Identity, null, TransformationMatrix.Identity);
        }

        internal PlaceInTree PlaceChild(
            ProposedConstruction child, ExistingConstructionProduct childProduct, TransformationMatrix placementInParent, bool isRootOfProduct)
        {
            Guard.ThrowIf.Argument.IsNull(child);
            Guard.ThrowIf.Argument.IsNull(childProduct);
            Guard.ThrowIf.Argument.IsNull(placementInParent);

            // Under a Building construction, the child's levels owner becomes that construction
            // and its placement restarts from placementInParent. Elsewhere both carry over, with
            // placementInParent multiplied after the inherited placement.
            bool isBuildingLevelInBuilding = Construction.Role == ConversionRole.Building;
            ProposedConstruction childNearestLevelsOwnerAbove = isBuildingLevelInBuilding ? Construction : NearestLevelsOwnerAbove;
            TransformationMatrix childPlacementInNearestLevelsOwnerAbove
                = isBuildingLevelInBuilding ? placementInParent : PlacementInNearestLevelsOwnerAbove * placementInParent;
            // IsInProductTree is inherited, so once a product root has been passed, every place
            // below it is inside a product tree.
            return new PlaceInTree(
                child,
                childProduct,
                this,
                IsInProductTree || isRootOfProduct,
                PlacementInTop * placementInParent,
                childNearestLevelsOwnerAbove,
                childPlacementInNearestLevelsOwnerAbove);
        }

        /// <summary>
        /// Checks this place and all its ancestors, so a product inserted directly into itself is
        /// caught as well.
        /// </summary>
        internal bool ClosesInsertionCycle(ProductId product)
        {
            for (PlaceInTree ancestor = this; ancestor != null; ancestor = ancestor.Parent)
            {
                if (ancestor.Product.Id == product)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
