/*
 * Works out where each proposed product sits relative to each top construction by combining the
 * product's own old placements with the placements of the products nested inside it. A static
 * factory picks a mode (all tops, all tops with buildings mapped to merge targets, or a single
 * top) and then resolves products depth-first with an explicit stack. Each finished product gets
 * one prevailing placement per top plus its conflicts, stored in `_resolvedProducts` and
 * `_resolvedConflicts`. For single-top mode, `ResolveTopAgain` builds a second instance over
 * changed products, and `Accept` copies its results back into the instance it came from.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.ClientLogic.Placement;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

internal sealed partial class ProductPlacements
{
    /// <summary>
    /// Shared empty map for the modes that apply no merging.
    /// </summary>
    private static readonly ConstantDictionary<ProposedConstruction, ProposedConstruction> NoMergeTargetByBuilding =
        ConstantDictionary<ProposedConstruction, ProposedConstruction>.Empty;

    private static readonly ConstantSet<ProposedProduct> NoChangedProducts = ConstantSet<ProposedProduct>.Empty;

    /// <summary>
    /// Maps a building's construction to its merge target; only `ResolveAsIfMerged` passes a
    /// non-empty map.
    /// </summary>
    private readonly ConstantDictionary<ProposedConstruction, ProposedConstruction> _mergeTargetByBuilding;
    /// <summary>
    /// Filled once per product by `FinishResolution`; the query methods index it directly, so
    /// asking about an unresolved product throws `KeyNotFoundException`.
    /// </summary>
    private readonly Dictionary<ProposedProduct, ResolvedProduct> _resolvedProducts = new();
    /// <summary>
    /// When set, only this top gets placements and receiving constructions are not recorded; null
    /// means every top is resolved.
    /// </summary>
    private readonly ProposedConstruction? _onlyTop;
    /// <summary>
    /// Holds the `_resolvedProducts` dictionary of the instance this one was re-resolved from;
    /// `Accept` compares it by reference.
    /// </summary>
    private readonly IReadOnlyDictionary<ProposedProduct, ResolvedProduct>? _unchangedProducts;
    /// <summary>
    /// Gathers the conflicts of every product finished in this instance, in finishing order;
    /// `FindNewConflict` scans it.
    /// </summary>
    private readonly List<PlacementConflict> _resolvedConflicts = new();
    private readonly ConstantSet<ProposedProduct> _changedProducts;

    private ProductPlacements(
        ConstantDictionary<ProposedConstruction, ProposedConstruction> mergeTargetByBuilding,
        ProposedConstruction? onlyTop, IReadOnlyDictionary<ProposedProduct, ResolvedProduct>? unchangedProducts,
        ConstantSet<ProposedProduct> changedProducts)
    {
        _mergeTargetByBuilding = mergeTargetByBuilding;
        _onlyTop = onlyTop;
        _unchangedProducts = unchangedProducts;
        _changedProducts = changedProducts;
    }

    /// <summary>
    /// Resolves every product against every top, with no merge mapping.
    /// </summary>
    internal static ProductPlacements Resolve(ReadOnlyList<ProposedProduct> products)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));

        var placements = new ProductPlacements(NoMergeTargetByBuilding, null, null, NoChangedProducts);
        placements.ResolveProducts(products);

        return placements;
    }

    /// <summary>
    /// Like `Resolve`, but old buildings are placed against the top of their merge target rather
    /// than their own construction.
    /// </summary>
    internal static ProductPlacements ResolveAsIfMerged(ReadOnlyList<ProposedProduct> products,
        ConstantDictionary<ProposedConstruction, ProposedConstruction> mergeTargetByBuilding)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));
        Guard.ThrowIf.Argument.IsStructNotInitialized(mergeTargetByBuilding.IsValid, nameof(mergeTargetByBuilding));

        var placements = new ProductPlacements(mergeTargetByBuilding, null, null, NoChangedProducts);
        placements.ResolveProducts(products);

        return placements;
    }

    /// <summary>
    /// Resolves placements against the given top only, so other tops get no candidates and
    /// `AddReceiving` records nothing.
    /// </summary>
    internal static ProductPlacements ResolveTop(ReadOnlyList<ProposedProduct> products, ProposedConstruction top)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));
        Guard.ThrowIf.Argument.IsNull(top, nameof(top));

        var placements = new ProductPlacements(NoMergeTargetByBuilding, top, null, NoChangedProducts);
        placements.ResolveProducts(products);

        return placements;
    }

    /// <summary>
    /// Re-resolves only the changed products for the same single top into a fresh instance that
    /// remembers this instance's results; pass the result to `Accept` on this instance.
    /// </summary>
    internal ProductPlacements ResolveTopAgain(ReadOnlyList<ProposedProduct> changedProducts)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(changedProducts.IsValid, nameof(changedProducts));
        Guard.ThrowIf.Precondition.Failed(_onlyTop != null, "Only placements of one top are resolved again");

        // The new instance receives this instance's live dictionary, not a copy, so `Accept` can
        // identify its source by reference.
        var placements = new ProductPlacements(NoMergeTargetByBuilding, _onlyTop, _resolvedProducts,
            changedProducts.AsEnumerable().ToConstantSet());
        placements.ResolveProducts(changedProducts);

        return placements;
    }

    /// <summary>
    /// Overwrites this instance's entries with the re-resolved products; conflicts collected by the
    /// other instance are not copied.
    /// </summary>
    internal void Accept(ProductPlacements changedPlacements)
    {
        Guard.ThrowIf.Argument.IsNull(changedPlacements, nameof(changedPlacements));
        Guard.ThrowIf.Precondition.Failed(changedPlacements._unchangedProducts == _resolvedProducts,
            "The placements are resolved again from these placements");

        foreach (var (product, resolvedProduct) in changedPlacements._resolvedProducts)
            _resolvedProducts[product] = resolvedProduct;
    }

    /// <summary>
    /// Returns false when the product got no placement for that top, e.g. because the top was
    /// outside the resolved scope.
    /// </summary>
    internal bool TryGetPlacement(ProposedProduct product, ProposedConstruction top,
        [MaybeNullWhen(false)] out TopPlacement placement)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(top, nameof(top));

        return _resolvedProducts[product].PlacementByTop.TryGetValue(top, out placement);
    }

    internal IReadOnlyList<ProposedConstruction> GetConstructionsReceivingOldLevels(ProposedProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));

        return _resolvedProducts[product].ConstructionsReceivingOldLevels;
    }

    /// <summary>
    /// Requires all-tops mode, because single-top mode never records receiving constructions.
    /// </summary>
    internal HashSet<ProposedConstruction> SelectTopsOfProductsInConversion(ReadOnlyList<ProposedProduct> products)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));
        Guard.ThrowIf.Precondition.Failed(_onlyTop == null, "Covered constructions of all tops are resolved");

        var tops = new HashSet<ProposedConstruction>();

        // Products outside the conversion are skipped; the set removes tops reached through
        // several constructions.
        foreach (var product in products)
            if (!product.IsOutsideConversion)
                foreach (var construction in _resolvedProducts[product].ConstructionsReceivingOldLevels.ToReadOnly())
                    tops.Add(construction.Top);

        return tops;
    }

    /// <summary>
    /// Reconciles the already chosen placements of several products into one placement per
    /// requested top; tops that no product reaches are absent from the result.
    /// </summary>
    internal Dictionary<ProposedConstruction, TransformationMatrix> SelectPrevailingPlacementByTop(
        ReadOnlyList<ProposedProduct> products, ReadOnlySet<ProposedConstruction> tops)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));
        Guard.ThrowIf.Argument.IsStructNotInitialized(tops.IsValid, nameof(tops));

        var candidatesByTop = new Dictionary<ProposedConstruction, TopPlacementCandidates>();

        foreach (var product in products)
        {
            foreach (var (top, placement) in _resolvedProducts[product].PlacementByTop)
            {
                if (!tops.Contains(top))
                    continue;

                if (!candidatesByTop.TryGetValue(top, out var candidates))
                {
                    candidates = new TopPlacementCandidates();
                    candidatesByTop.Add(top, candidates);
                }

                // Each product's chosen placement competes as a non-own candidate here.
                candidates.Add(placement, false);
            }
        }

        var prevailingPlacementByTop = new Dictionary<ProposedConstruction, TransformationMatrix>(candidatesByTop.Count);

        foreach (var (top, candidates) in candidatesByTop)
            prevailingPlacementByTop.Add(top, candidates.ChoosePrevailingPlacement());

        return prevailingPlacementByTop;
    }

    /// <summary>
    /// Returns the first conflict on the changed top that names a disagreeing origin which did not
    /// disagree for the same product in `placementsBefore` within `topsBefore`; returns null if
    /// there is none.
    /// </summary>
    internal PlacementConflict? FindNewConflict(ProductPlacements placementsBefore, ProposedConstruction changedTop,
        ReadOnlyList<ProposedConstruction> topsBefore)
    {
        Guard.ThrowIf.Argument.IsNull(placementsBefore, nameof(placementsBefore));
        Guard.ThrowIf.Argument.IsNull(changedTop, nameof(changedTop));
        Guard.ThrowIf.Argument.IsStructNotInitialized(topsBefore.IsValid, nameof(topsBefore));

        Dictionary<ProposedProduct, HashSet<ProposedProduct>>? disagreingOriginsBeforeByProduct = null;

        foreach (var conflict in _resolvedConflicts)
        {
            if (conflict.Top != changedTop)
                continue;

            // Created only when a conflict on the changed top exists, and caches each product's
            // earlier origins so that repeated conflicts of one product look them up once.
            disagreingOriginsBeforeByProduct ??= new Dictionary<ProposedProduct, HashSet<ProposedProduct>>();

            if (!disagreingOriginsBeforeByProduct.TryGetValue(conflict.Product, out var disagreingOriginsBefore))
            {
                disagreingOriginsBefore = placementsBefore.CollectDisagreeingOrigins(conflict.Product, topsBefore);
                disagreingOriginsBeforeByProduct.Add(conflict.Product, disagreingOriginsBefore);
            }

            // Example: earlier disagreeing origins {A, B} and a conflict now naming {B, C} returns
            // this conflict because C is new.
            foreach (var disagreingOrigin in conflict.DisagreeingOrigins)
                if (!disagreingOriginsBefore.Contains(disagreingOrigin))
                    return conflict;
        }

        return null;
    }

    /// <summary>
    /// Collects the union of the disagreeing origins of the product's conflicts whose top is in
    /// `tops`.
    /// </summary>
    private HashSet<ProposedProduct> CollectDisagreeingOrigins(ProposedProduct product,
        ReadOnlyList<ProposedConstruction> tops)
    {
        var disagreingOrigins = new HashSet<ProposedProduct>();

        foreach (var conflict in _resolvedProducts[product].Conflicts)
        {
            if (!tops.Contains(conflict.Top))
                continue;

            foreach (var origin in conflict.DisagreeingOrigins)
                disagreingOrigins.Add(origin);
        }

        return disagreingOrigins;
    }

    private void ResolveProducts(ReadOnlyList<ProposedProduct> products)
    {
        foreach (var product in products)
            ResolveWithNestedProducts(product);
    }

    // Never uses recursion, so that the depth of resolution does not matter
    private void ResolveWithNestedProducts(ProposedProduct product)
    {
        // Products already resolved, for instance as nested parts of earlier products, are not
        // processed again.
        if (TryGetResolved(product, out _))
            return;

        var productsBeingResolved = new Stack<ProductBeingResolved>();
        var productBeingResolved = StartResolution(product);
        productsBeingResolved.Push(productBeingResolved);

        // The top of the stack is the product whose nested insertions are walked next. For
        // example, A inserting B pushes B on top of A; once B has no nested insertions left, it is
        // popped, finished and added to A.
        while (productsBeingResolved.TryPeek(out productBeingResolved))
            if (productBeingResolved.TryTakeNextNestedProduct(out var nested))
            {
                // Cyclical references among dependent products are impossible,
                // but repeated products in one product are technically possible; breaking the cycles
                if (IsInResolution(productsBeingResolved, nested.Product))
                    continue;

                // An already resolved nested product contributes its placements at once without
                // being pushed.
                if (TryGetResolved(nested.Product, out var nestedResolved))
                {
                    AddNestedPlacements(productBeingResolved, nested, nestedResolved);
                    continue;
                }

                var nestedBeingResolved = StartResolution(nested.Product);
                productsBeingResolved.Push(nestedBeingResolved);
            }
            else
            {
                productsBeingResolved.Pop();
                var resolvedProduct = FinishResolution(productBeingResolved);

                // The host's `CurrentNestedInsertion` is still the insertion that pushed this
                // product, because the host was not peeked in between.
                if (productsBeingResolved.TryPeek(out var host))
                    AddNestedPlacements(host, host.CurrentNestedInsertion!, resolvedProduct);
            }
    }

    /// <summary>
    /// Linear scan of the stack, which holds only the current chain from the outer product down to
    /// the deepest nested one.
    /// </summary>
    private static bool IsInResolution(Stack<ProductBeingResolved> productsBeingResolved, ProposedProduct product)
    {
        foreach (var productBeingResolved in productsBeingResolved)
            if (productBeingResolved.Product == product)
                return true;


        return false;
    }

    /// <summary>
    /// Products with a root construction insertion error get no own placements, and
    /// `TryTakeNextNestedProduct` also gives them no nested ones.
    /// </summary>
    private ProductBeingResolved StartResolution(ProposedProduct product)
    {
        var productBeingResolved = new ProductBeingResolved(product);

        if (!product.HasRootConstructionInsertionError)
            AddOwnPlacements(product, productBeingResolved.Resolved, productBeingResolved.CandidatesByTop);

        return productBeingResolved;
    }

    /// <summary>
    /// Turns the gathered candidates into one placement per top, then records the product so later
    /// lookups and hosts reuse it.
    /// </summary>
    private ResolvedProduct FinishResolution(ProductBeingResolved productBeingResolved)
    {
        var product = productBeingResolved.Product;
        var resolved = productBeingResolved.Resolved;

        if (!product.HasRootConstructionInsertionError)
            ChoosePrevailingPlacements(product, resolved, productBeingResolved.CandidatesByTop);

        _resolvedProducts.Add(product, resolved);

        return resolved;
    }

    /// <summary>
    /// A product with an existing root construction is placed only through that root, and its old
    /// buildings only feed receiving constructions. Otherwise each old building with a construction
    /// yields its own candidate against the top of its merge target.
    /// </summary>
    private void AddOwnPlacements(ProposedProduct product, ResolvedProduct resolved,
        Dictionary<ProposedConstruction, TopPlacementCandidates> candidatesByTop)
    {
        var origins = ConstantList.Create(product);
        var rootConstruction = product.ExistingRootConstruction;

        if (rootConstruction != null)
        {
            // Set even when the top is not resolved, so hosts still ignore this product's other
            // tops.
            resolved.TopVisibleToInsertionOwners = rootConstruction.Top;

            if (IsResolved(rootConstruction.Top))
            {
                // Combines the product's root placement with the inverse of the root
                // construction's placement in its top to express the product relative to the top.
                var placement = new TopPlacement(product.ExistingRootPlacement
                    * rootConstruction.PlacementInTop.Inverse(), origins);

                AddCandidate(resolved, candidatesByTop, rootConstruction.Top, placement, true);
                AddReceiving(resolved, rootConstruction);
                AddReceivingAddedBuildings(product, rootConstruction, resolved);
            }

            // Returns early so the old buildings are not placed again individually.
            return;
        }

        foreach (var oldBuilding in product.OldBuildings.ToReadOnly())
            if (oldBuilding.Construction != null)
            {
                var mergeTarget = GetMergeTarget(oldBuilding.Construction);

                if (IsResolved(mergeTarget.Top))
                {
                    var placement = new TopPlacement(oldBuilding.Placement
                        * mergeTarget.PlacementInTop.Inverse(), origins);

                    AddCandidate(resolved, candidatesByTop, mergeTarget.Top, placement, true);
                    AddReceiving(resolved, mergeTarget);
                }
            }
    }

    /// <summary>
    /// Lifts a nested product's chosen placements into its host by prefixing the insertion
    /// placement, keeping the nested origins, and adds them as non-own candidates.
    /// </summary>
    private void AddNestedPlacements(ProductBeingResolved host, ProposedProductInsertion nested,
        ResolvedProduct nestedResolved)
    {
        foreach (var top in nestedResolved.Tops)
        {
            // A nested product tied to an existing root exposes only that root's top to its host.
            if (nestedResolved.TopVisibleToInsertionOwners != null
                && nestedResolved.TopVisibleToInsertionOwners != top)
                continue;

            var placementInNestedTop = nestedResolved.PlacementByTop[top];
            var placement = new TopPlacement(nested.Placement * placementInNestedTop.Placement,
                placementInNestedTop.Origins);

            AddCandidate(host.Resolved, host.CandidatesByTop, top, placement, false);
        }

        // A host with an existing root keeps only receiving constructions from its own root, not
        // from nested products.
        if (host.Product.HasExistingRoot)
            return;

        foreach (var construction in nestedResolved.ConstructionsReceivingOldLevels.ToReadOnly())
            AddReceiving(host.Resolved, construction);
    }

    /// <summary>
    /// Adds old-building constructions that are added buildings hanging directly under the root or
    /// under a construction that is not existing.
    /// </summary>
    private void AddReceivingAddedBuildings(ProposedProduct product, ProposedConstruction rootConstruction,
        ResolvedProduct resolved)
    {
        foreach (var oldBuilding in product.OldBuildings.ToReadOnly())
        {
            var construction = oldBuilding.Construction;

            if (construction is { IsAddedBuilding: true })
                if (construction.Parent == rootConstruction || !construction.Parent!.IsExisting)
                    AddReceiving(resolved, construction);
        }
    }

    /// <summary>
    /// True for every top in all-tops mode, otherwise only for `_onlyTop`.
    /// </summary>
    private bool IsResolved(ProposedConstruction top) =>
        _onlyTop == null || _onlyTop == top;

    /// <summary>
    /// Creates a candidate set the first time a top is seen, and records that top in
    /// `resolved.Tops` in first-seen order.
    /// </summary>
    private static void AddCandidate(ResolvedProduct resolved,
        Dictionary<ProposedConstruction, TopPlacementCandidates> candidatesByTop, ProposedConstruction top,
        TopPlacement placement, bool isOwn)
    {
        if (!candidatesByTop.TryGetValue(top, out var candidates))
        {
            candidates = new TopPlacementCandidates();
            candidatesByTop.Add(top, candidates);
            resolved.Tops.Add(top);
        }

        candidates.Add(placement, isOwn);
    }

    /// <summary>
    /// `ChoosePrevailing` is given the product's conflict list, and whatever ends up in that list
    /// is then copied into this instance's shared conflict list.
    /// </summary>
    private void ChoosePrevailingPlacements(ProposedProduct product, ResolvedProduct resolved,
        ReadOnlyDictionary<ProposedConstruction, TopPlacementCandidates> candidatesByTop)
    {
        foreach (var top in resolved.Tops)
        {
            var placement = candidatesByTop[top].ChoosePrevailing(product, top, resolved.Conflicts);
            resolved.PlacementByTop.Add(top, placement);
        }

        _resolvedConflicts.AddRange(resolved.Conflicts);
    }

    /// <summary>
    /// Only all-tops mode records receiving constructions.
    /// </summary>
    private void AddReceiving(ResolvedProduct resolved, ProposedConstruction construction)
    {
        if (_onlyTop == null)
            // The change of the origins is accounted for in the conflicts; receiving just for tops is not recorded
            resolved.AddReceivingConstruction(construction);
    }

    #region Internal

    /// <summary>
    /// Per-product state on the resolution stack: the partial result, the candidates per top, and a
    /// cursor over the product's defining nested insertions.
    /// </summary>
    private sealed class ProductBeingResolved
    {
        private int _nextNestedProductPosition;

        internal ProductBeingResolved(ProposedProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            Product = product;
        }

        internal ProposedProduct Product { get; }
        internal ResolvedProduct Resolved { get; } = new();
        internal Dictionary<ProposedConstruction, TopPlacementCandidates> CandidatesByTop { get; } = new();
        /// <summary>
        /// The insertion last handed out; it is cleared when the insertions run out so that a
        /// finished product never keeps a stale value.
        /// </summary>
        internal ProposedProductInsertion? CurrentNestedInsertion { get; private set; }

        internal bool TryTakeNextNestedProduct([NotNullWhen(true)] out ProposedProductInsertion? nested)
        {
            // A product with a root construction insertion error reports no nested insertions at
            // all.
            if (Product.HasRootConstructionInsertionError
                || _nextNestedProductPosition == Product.DefiningNestedInsertions.Count)
            {
                nested = null;
                CurrentNestedInsertion = null;

                return false;
            }

            nested = Product.DefiningNestedInsertions[_nextNestedProductPosition];
            _nextNestedProductPosition++;
            CurrentNestedInsertion = nested;

            return true;
        }
    }

    /// <summary>
    /// The outcome for one product: the tops it reaches, one chosen placement per top, its
    /// conflicts, and the constructions that receive old levels.
    /// </summary>
    private sealed class ResolvedProduct
    {
        private readonly List<ProposedConstruction> _constructionsReceivingOldLevels = new();
        /// <summary>
        /// Keeps the receiving list free of duplicates while the list preserves insertion order.
        /// </summary>
        private readonly HashSet<ProposedConstruction> _distinctConstructionsReceivingOldLevels = new();

        internal IReadOnlyList<ProposedConstruction> ConstructionsReceivingOldLevels =>
            _constructionsReceivingOldLevels;

        internal List<ProposedConstruction> Tops { get; } = new();

        /// <summary>
        /// Null when the product has no existing root construction; otherwise hosts see only this
        /// top.
        /// </summary>
        internal ProposedConstruction? TopVisibleToInsertionOwners { get; set; }

        internal Dictionary<ProposedConstruction, TopPlacement> PlacementByTop { get; } = new();

        internal List<PlacementConflict> Conflicts { get; } = new();

        internal void AddReceivingConstruction(ProposedConstruction construction)
        {
            Guard.ThrowIf.Argument.IsNull(construction, nameof(construction));

            if (_distinctConstructionsReceivingOldLevels.Add(construction))
                _constructionsReceivingOldLevels.Add(construction);
        }
    }

    #endregion
}
