/*
 * Assigns a site placement to each construction top that receives old levels, starting from
 * products rooted in the site. Place runs three steps in a fixed order. OrderByAgreement collects
 * each product's receiving tops and groups products whose shared tops sit the same way relative to
 * each other. PlaceSiteRootedProducts then places the products one at a time, anchoring each one
 * to a top an earlier product already placed, and records a SiteConflict wherever a shared top
 * lands somewhere else. PlaceRemainingTops gives the chosen leftover tops a prevailing or identity
 * placement. Each step fills dictionaries that the later steps and the lookup methods read.
 */
using System.Collections.Generic;
using Eldeza.Constructions.ClientLogic.Hierarchical.ProposedItems;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion
{
    /// <summary>Decides where each non-anchor construction sits.</summary>
    internal sealed class SiteLayout
    {
        /// <summary>
        /// Site placement per top, written once per top: first by the site-rooted products, then by
        /// PlaceRemainingTops.
        /// </summary>
        private readonly Dictionary<ProposedConstruction, TransformationMatrix> _placementByTop = new();
        /// <summary>
        /// The product whose receiving tops first placed each top. Tops placed by
        /// PlaceRemainingTops have no entry here.
        /// </summary>
        private readonly Dictionary<ProposedConstruction,
            ProposedProduct> _siteOriginByTop = new();
        /// <summary>
        /// Root placement per site-rooted product. Its inverse times a top's placement in the
        /// product gives that top's site placement.
        /// </summary>
        private readonly Dictionary<ProposedProduct, TransformationMatrix> _rootPlacementByProduct = new();
        /// <summary>
        /// Filled by OrderByAgreement and read by every later step, so OrderByAgreement must run
        /// first.
        /// </summary>
        private readonly Dictionary<ProposedProduct, List<ReceivingTop>> _receivingTopsByProduct = new();
        /// <summary>
        /// Maps each product to the member with the lowest NameOrder in its agreement class. Both
        /// sides of a SiteConflict are named by this product.
        /// </summary>
        private readonly Dictionary<ProposedProduct,
            ProposedProduct> _firstAgreeingProductByProduct = new();
        /// <summary>
        /// Tops that got a site placement, kept in the order of the tops list passed to
        /// PlaceRemainingTops.
        /// </summary>
        private readonly List<ProposedConstruction> _tops = new();
        private readonly List<SiteConflict> _conflicts = new();

        /// <summary>
        /// Provides each product's constructions receiving old levels, their placements inside the
        /// product, and the prevailing placements.
        /// </summary>
        private readonly ProductPlacements _placements;

        private SiteLayout(ProductPlacements placements)
        {
            _placements = placements;
        }

        internal IReadOnlyList<ProposedConstruction> Tops => _tops;
        internal IReadOnlyList<SiteConflict> Conflicts => _conflicts;

        internal static SiteLayout Place(ReadOnlyList<ProposedProduct> products,
            ReadOnlyList<ProposedProduct> siteRootedProducts, ReadOnlyList<ProposedConstruction> tops,
            ProductPlacements placements)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));
            Guard.ThrowIf.Argument.IsStructNotInitialized(siteRootedProducts.IsValid, nameof(siteRootedProducts));
            Guard.ThrowIf.Argument.IsStructNotInitialized(tops.IsValid, nameof(tops));
            Guard.ThrowIf.Argument.IsNull(placements, nameof(placements));

            var layout = new SiteLayout(placements);
            var orderedProducts = layout.OrderByAgreement(siteRootedProducts);
            layout.PlaceSiteRootedProducts((ReadOnlyList<ProposedProduct>) orderedProducts);
            // PlaceRemainingTops places a top that already exists only if it belongs to one of
            // these products.
            var topsOfProductsInConversion = placements.SelectTopsOfProductsInConversion(products);
            layout.PlaceRemainingTops(products, tops, (ReadOnlySet<ProposedConstruction>) topsOfProductsInConversion);
            return layout;
        }

        internal bool ContainsTop(ProposedConstruction top)
        {
            Guard.ThrowIf.Argument.IsNull(top, nameof(top));
            return _placementByTop.ContainsKey(top);
        }

        /// <summary>
        /// A top that Place skipped throws KeyNotFoundException from the dictionary lookup, so
        /// callers check ContainsTop first.
        /// </summary>
        internal TransformationMatrix GetPlacement(ProposedConstruction top)
        {
            Guard.ThrowIf.Argument.IsNull(top, nameof(top));
            return _placementByTop[top];
        }

        /// <summary>
        /// Only site-rooted products have a root placement; any other product throws from the
        /// dictionary lookup.
        /// </summary>
        internal TransformationMatrix GetRootPlacement(ProposedProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            return _rootPlacementByProduct[product];
        }

        /// <summary>
        /// Groups the products into agreement classes and returns them flattened. A product joins
        /// each earlier class whose founding product shares at least two receiving tops with it at
        /// matching relative placements. If several classes match, they merge into the
        /// lowest-numbered one. If none matches, the product founds a new class. Classes are ranked
        /// by distinct origin count, then by size, both descending, then by their first member's
        /// NameOrder.
        /// </summary>
        private List<ProposedProduct> OrderByAgreement(ReadOnlyList<ProposedProduct> siteRootedProducts)
        {
            List<List<ProposedProduct>> classes = new();
            // Only the product that founds a class registers its tops here, so candidate classes
            // are found through the tops they share with their founder.
            var classNumbersByTop = new Dictionary<ProposedConstruction, List<int>>();
            var sharedTopCountByClassNumber = new Dictionary<int, int>();
            List<int> candidateClassNumbers = new();
            List<int> mergedClassNumbers = new();
            
            foreach (var product in siteRootedProducts)
            {
                var receivingTops = SelectReceivingTops(product);
                _receivingTopsByProduct.Add(product, receivingTops);

                SelectClassesSharingTwoTopsWithFirstProduct((ReadOnlyList<ReceivingTop>) receivingTops,
                    (ReadOnlyList<List<ProposedProduct>>) classes,
                    (ReadOnlyDictionary<ProposedConstruction, List<int>>) classNumbersByTop,
                    sharedTopCountByClassNumber, candidateClassNumbers);

                mergedClassNumbers.Clear();
                foreach (var candidateClassNumber in candidateClassNumbers)
                {
                    // Member 0 is the class founder, because products are only ever appended to a
                    // class before the sort below.
                    if (AreLaidOutAlike(product, classes[candidateClassNumber][0]))
                        mergedClassNumbers.Add(candidateClassNumber);
                }

                if (mergedClassNumbers.Count == 0)
                {
                    AddClass(product, (ReadOnlyList<ReceivingTop>) receivingTops, classes,
                        classNumbersByTop);
                }
                else
                {
                    // Candidate numbers arrive sorted, so the earliest class absorbs the product
                    // and the other matches. For example, matches 2 and 5 leave class 2 holding
                    // the product plus all of class 5, and entry 5 set to null.
                    var mergedClass = classes[mergedClassNumbers[0]];
                    mergedClass.Add(product);
                    for (var otherPosition = 1; otherPosition < mergedClassNumbers.Count; otherPosition++)
                    {
                        mergedClass.AddRange(classes[mergedClassNumbers[otherPosition]]);
                        // The entry is set to null rather than removed, so the class numbers
                        // stored in classNumbersByTop stay valid indexes.
                        classes[mergedClassNumbers[otherPosition]] = null!;
                    }
                }
            }

            var rankedClasses = new List<(List<ProposedProduct> Class, int OriginCount)>(classes.Count);
            foreach (var agreeing in classes)
            {
                if (agreeing == null)
                    continue;
                // Sorting first makes agreeing[0] the member with the lowest NameOrder, which is
                // recorded as every member's first agreeing product.
                agreeing.Sort((left, right) => left.NameOrder.CompareTo(right.NameOrder));
                rankedClasses.Add((agreeing, CountOrigins((ReadOnlyList<ProposedProduct>) agreeing)));
                foreach (var product in agreeing)
                    _firstAgreeingProductByProduct.Add(product, agreeing[0]);
            }
            // Example: two classes that both have origin count 3, with sizes 2 and 4, rank the
            // size-4 class first. When counts and sizes are equal, the first member's NameOrder
            // decides.
            rankedClasses.Sort((left, right) =>
            {
                var byOriginCount = right.OriginCount.CompareTo(left.OriginCount);
                if (byOriginCount != 0)
                    return byOriginCount;
                var bySize = right.Class.Count.CompareTo(left.Class.Count);
                if (bySize != 0)
                    return bySize;
                return left.Class[0].NameOrder.CompareTo(right.Class[0].NameOrder);
            });

            List<ProposedProduct> ordered = new(siteRootedProducts.Count);
            foreach (var ranked in rankedClasses)
            {
                var agreeing = ranked.Class;
                ordered.AddRange(agreeing);
            }
            return ordered;
        }
        
        /// <summary>
        /// Counts, per live class, how many of the product's receiving tops that class's founder
        /// also registered. A class becomes a candidate the moment its count reaches 2, so it is
        /// listed only once. The caller's reused collections are cleared before they are filled.
        /// </summary>
        private static void SelectClassesSharingTwoTopsWithFirstProduct(
            ReadOnlyList<ReceivingTop> receivingTops,
            ReadOnlyList<List<ProposedProduct>> classes,
            ReadOnlyDictionary<ProposedConstruction, List<int>> classNumbersByTop,
            Dictionary<int, int> sharedTopCountByClassNumber,
            List<int> candidateClassNumbers)
        {
            sharedTopCountByClassNumber.Clear();
            candidateClassNumbers.Clear();
            List<int> classNumbers = null!;
            foreach (var receivingTop in receivingTops)
            {
                if (classNumbersByTop.TryGetValue(receivingTop.Top, out classNumbers))
                {
                    foreach (var classNumber in classNumbers)
                    {
                        if (classes[classNumber] == null)
                            continue; // The class merged into an earlier one.
                        var sharedCount = sharedTopCountByClassNumber.GetValueOrDefault(classNumber) + 1;
                        sharedTopCountByClassNumber[classNumber] = sharedCount;
                        if (sharedCount == 2)
                            candidateClassNumbers.Add(classNumber);
                    }
                }
            }
            // Ascending order lets the caller merge every match into the earliest class.
            candidateClassNumbers.Sort();
        }

        /// <summary>
        /// The class number is the list index. It stays fixed because classes are set to null,
        /// never removed.
        /// </summary>
        private static void AddClass(ProposedProduct product, ReadOnlyList<ReceivingTop> receivingTops,
            List<List<ProposedProduct>> classes, Dictionary<ProposedConstruction, List<int>> classNumbersByTop)
        {
            var classNumber = classes.Count;
            classes.Add(new List<ProposedProduct> { product });
            foreach (var receivingTop in receivingTops)
            {
                if (!classNumbersByTop.TryGetValue(receivingTop.Top, out var topClassNumbers))
                {
                    topClassNumbers = new List<int>();
                    classNumbersByTop.Add(receivingTop.Top, topClassNumbers);
                }
                topClassNumbers.Add(classNumber);
            }
        }

        /// <summary>
        /// True when both products share at least two receiving tops and every shared top sits,
        /// relative to the first shared one, the same way in both products. For shared tops with
        /// placements P1 and P2 in one product and Q1 and Q2 in the other, P1⁻¹·P2 must coincide
        /// with Q1⁻¹·Q2. A single shared top proves nothing, hence the final count check.
        /// </summary>
        private bool AreLaidOutAlike(ProposedProduct product, ProposedProduct otherProduct)
        {
            var otherReceivingTops = _receivingTopsByProduct[otherProduct];
            ReceivingTop firstSharedTop = null!;
            ReceivingTop firstSharedOtherTop = null!;
            var sharedTopCount = 0;
            foreach (var receivingTop in _receivingTopsByProduct[product])
            {
                var otherReceivingTop = FindReceivingTop((ReadOnlyList<ReceivingTop>) otherReceivingTops,
                    receivingTop.Top);
                if (otherReceivingTop == null)
                    continue;
                sharedTopCount++;
                if (firstSharedTop == null || firstSharedOtherTop == null)
                {
                    firstSharedTop = receivingTop;
                    firstSharedOtherTop = otherReceivingTop;
                    continue;
                }
                var relativePlacement = firstSharedTop.InversePlacement * receivingTop.Placement;
                var otherRelativePlacement = firstSharedOtherTop.InversePlacement * otherReceivingTop.Placement;
                if (!PlacementComparison.Coincide(relativePlacement, otherRelativePlacement))
                    return false;
            }
            return sharedTopCount > 1;
        }

        /// <summary>
        /// Counts the distinct products among the origins of each member's receiving-top placements
        /// across the whole class. A higher count ranks the class earlier.
        /// </summary>
        private int CountOrigins(ReadOnlyList<ProposedProduct> agreeingProducts)
        {
            HashSet<ProposedProduct> origins = new();
            foreach (var agreeingProduct in agreeingProducts)
            {
                foreach (var receivingTop in _receivingTopsByProduct[agreeingProduct])
                {
                    var found = _placements.TryGetPlacement(agreeingProduct, receivingTop.Top,
                        out var topPlacement);
                    Guard.ThrowIf.Invariant.Failed(found, "A covered construction is placed in the product");
                    foreach (var origin in topPlacement.Origins)
                        origins.Add(origin);
                }
            }
            return origins.Count;
        }

        /// <summary>
        /// Places products in the sequence AdjacentFirstOrder yields over their ranked positions.
        /// Each product's root placement comes from its anchor top, or is identity when none of its
        /// tops is placed yet, so the first product taken sets the site frame.
        /// </summary>
        private void PlaceSiteRootedProducts(ReadOnlyList<ProposedProduct> orderedProducts)
        {
            var positionsByTop = IndexPositionsByTop(orderedProducts);
            AdjacentFirstOrder order = new(orderedProducts.Count);
            while (order.TryTakeNext(out var position))
            {
                var product = orderedProducts[position];
                var anchorTop = ChooseAnchorTop(product);
                // Example: an anchor at A in the product and already at B in the site gives the
                // root A·B⁻¹. PlaceTopsAndCollectConflicts then computes (A·B⁻¹)⁻¹·A = B·A⁻¹·A =
                // B, so the anchor keeps its site placement and the other tops move rigidly with
                // it.
                var rootPlacement = anchorTop == null ?
                    TransformationMatrix.Identity :
                    anchorTop.Placement * _placementByTop[anchorTop.Top].Inverse();
                _rootPlacementByProduct.Add(product, rootPlacement);
                PlaceTopsAndCollectConflicts(product, rootPlacement, anchorTop?.Top);

                // Only tops this product placed first trigger MarkAdjacent, once for each position
                // of a product that also covers such a top.
                foreach (var receivingTop in _receivingTopsByProduct[product])
                {
                    // The entry always exists, because PlaceTopsAndCollectConflicts records or
                    // finds every receiving top of this product.
                    if (!ReferenceEquals(_siteOriginByTop[receivingTop.Top], product))
                        continue;
                    foreach (var coveringPosition in positionsByTop[receivingTop.Top])
                        order.MarkAdjacent(coveringPosition);
                }
            }
        }

        /// <summary>
        /// Maps each top to the ascending positions of the products that cover it.
        /// </summary>
        private Dictionary<ProposedConstruction, List<int>> IndexPositionsByTop(
            ReadOnlyList<ProposedProduct> orderedProducts)
        {
            var positionsByTop = new Dictionary<ProposedConstruction,
                List<int>>();
            for (var position = 0; position < orderedProducts.Count; position++)
            {
                foreach (var receivingTop in _receivingTopsByProduct[orderedProducts[position]])
                {
                    if (!positionsByTop.TryGetValue(receivingTop.Top, out var coveringProducts))
                    {
                        coveringProducts = new List<int>();
                        positionsByTop.Add(receivingTop.Top, coveringProducts);
                    }
                    coveringProducts.Add(position);
                }
            }
            return positionsByTop;
        }

        /// <summary>
        /// Among this product's tops that already have a site placement, picks the one whose
        /// implied root leaves the most placed tops where they already are. Ties go to the
        /// candidate that sorts lower in CompareAnchorCandidates. Returns null when none of the
        /// tops is placed.
        /// </summary>
        private ReceivingTop ChooseAnchorTop(ProposedProduct product)
        {
            var receivingTops = _receivingTopsByProduct[product];
            ReceivingTop anchorTop = null!;
            var mostAgreements = 0;
            foreach (var candidate in receivingTops)
            {
                if (!_placementByTop.TryGetValue(candidate.Top, out var candidatePlacement))
                    continue;
                // This is the inverse of the root placement PlaceSiteRootedProducts derives from
                // this candidate, so the agreements count exactly the tops that would not
                // conflict.
                var candidateRootPlacement = candidatePlacement * candidate.InversePlacement;
                var agreements = 0;
                foreach (var receivingTop in receivingTops)
                {
                    if (!_placementByTop.TryGetValue(receivingTop.Top, out var topPlacement))
                        continue;
                    if (PlacementComparison.Coincide(topPlacement, candidateRootPlacement * receivingTop.Placement))
                        agreements++;
                }
                // The null check accepts the first placed candidate even when it has zero
                // agreements.
                if (anchorTop == null || agreements > mostAgreements ||
                    (agreements == mostAgreements && CompareAnchorCandidates(candidate.Top, anchorTop.Top) < 0))
                {
                    anchorTop = candidate;
                    mostAgreements = agreements;
                }
            }
            return anchorTop;
        }

        /// <summary>
        /// Orders by display name, then puts a top that has an old building or level to take values
        /// from before one that has none, then compares the two sources. For example, when only the
        /// candidate has a source, false.CompareTo(true) gives -1, so the candidate sorts first.
        /// </summary>
        private static int CompareAnchorCandidates(ProposedConstruction candidate,
            ProposedConstruction otherCandidate)
        {
            var nameComparison = DisplayNameComparer.Instance.Compare(candidate.Name, otherCandidate.Name);
            if (nameComparison != 0)
                return nameComparison;

            var hasSource = candidate.TryGetOldBuildingOrLevelToTakeValuesFrom(out var source);
            var otherHasSource = otherCandidate.TryGetOldBuildingOrLevelToTakeValuesFrom(out var otherSource);
            if (!hasSource || !otherHasSource)
                return otherHasSource.CompareTo(hasSource);
            return ReplacedOldBuildingOrLevel.Compare(source, otherSource);
        }

        /// <summary>
        /// A top seen for the first time gets its site placement, with this product as its origin.
        /// For a top that is already placed, the two placements are compared; a mismatch adds a
        /// SiteConflict naming the anchor and the first agreeing products of the earlier origin and
        /// of this product.
        /// </summary>
        private void PlaceTopsAndCollectConflicts(ProposedProduct product, TransformationMatrix rootPlacement,
            ProposedConstruction? anchorTop)
        {
            var inverseRootPlacement = rootPlacement.Inverse();
            foreach (var receivingTop in _receivingTopsByProduct[product])
            {
                var placement = inverseRootPlacement * receivingTop.Placement;
                if (!_placementByTop.TryGetValue(receivingTop.Top, out var existingPlacement))
                {
                    _placementByTop.Add(receivingTop.Top, placement);
                    _siteOriginByTop.Add(receivingTop.Top, product);
                    continue;
                }
                // Without an anchor, none of this product's tops was placed before, so there is
                // nothing to compare.
                if (anchorTop == null || PlacementComparison.Coincide(existingPlacement, placement))
                    continue;
                var existingOrigin = _siteOriginByTop[receivingTop.Top];
                _conflicts.Add(new SiteConflict(product, receivingTop.Top, anchorTop,
                    _firstAgreeingProductByProduct[existingOrigin],
                    _firstAgreeingProductByProduct[product]));
            }
        }

        /// <summary>
        /// Adds tops that are already placed to _tops. Among the rest, it keeps only
        /// construction-role tops that are not insertion-cycle tops and sit inside product trees,
        /// and that are either new or belong to a product in conversion. Tops failing these checks
        /// get no placement, and ContainsTop returns false for them.
        /// </summary>
        private void PlaceRemainingTops(ReadOnlyList<ProposedProduct> products,
            ReadOnlyList<ProposedConstruction> tops,
            ReadOnlySet<ProposedConstruction> topsOfProductsInConversion)
        {
            HashSet<ProposedConstruction> unpositionedTops = new();
            foreach (var top in tops)
            {
                if (_placementByTop.ContainsKey(top))
                {
                    _tops.Add(top);
                    continue;
                }
                if (top.Role != ProposedItemRole.Construction || top.IsTopOfInsertionCycle ||
                    top.IsOutsideProductTrees)
                    continue;
                if (!top.IsExisting || topsOfProductsInConversion.Contains(top))
                {
                    unpositionedTops.Add(top);
                    _tops.Add(top);
                }
            }
            if (unpositionedTops.Count == 0)
                return;

            var prevailingPlacementByTop = _placements.SelectPrevailingPlacementByTop(products,
                (ReadOnlySet<ProposedConstruction>) unpositionedTops);
            foreach (var top in unpositionedTops)
            {
                // A top with no prevailing placement falls back to identity.
                var placement = prevailingPlacementByTop.TryGetValue(top, out var prevailing) ?
                    prevailing : TransformationMatrix.Identity;
                _placementByTop.Add(top, placement);
            }
        }

        /// <summary>
        /// Collects each distinct top, compared by reference, of the constructions receiving old
        /// levels, skipping insertion-cycle tops, together with its placement in the product. The
        /// first construction seen for a top decides its entry.
        /// </summary>
        private List<ReceivingTop> SelectReceivingTops(ProposedProduct product)
        {
            List<ReceivingTop> receivingTops = new();
            foreach (var themeConstruction in ReadOnlyListStatic.ToReadOnly(
                _placements.GetConstructionsReceivingOldLevels(product)))
            {
                var top = themeConstruction.Top;
                if (top.IsTopOfInsertionCycle)
                    continue;
                if (FindReceivingTop((ReadOnlyList<ReceivingTop>) receivingTops, top) != null)
                    continue;
                var found = _placements.TryGetPlacement(product, top, out var topPlacement);
                // Throws when the product has no placement for a top that receives old levels in
                // it.
                Guard.ThrowIf.Invariant.Failed(found, "A covered construction is placed in the product");
                receivingTops.Add(new ReceivingTop(top, topPlacement.Placement));
            }
            return receivingTops;
        }

        /// <summary>
        /// Linear search by reference. It returns null when the top is absent, despite the non-null
        /// type, and both callers check for that.
        /// </summary>
        private static ReceivingTop FindReceivingTop(ReadOnlyList<ReceivingTop> receivingTops,
            ProposedConstruction top)
        {
            foreach (var receivingTop in receivingTops)
            {
                if (ReferenceEquals(receivingTop.Top, top))
                    return receivingTop;
            }
            return null!;
        }

        /// <summary>
        /// A top with its placement in one product and that placement's inverse, computed once here
        /// because AreLaidOutAlike and ChooseAnchorTop use it repeatedly.
        /// </summary>
        private sealed class ReceivingTop
        {
            internal ReceivingTop(ProposedConstruction top, TransformationMatrix placement)
            {
                Guard.ThrowIf.Argument.IsNull(top, nameof(top));
                Guard.ThrowIf.Argument.IsNull(placement, nameof(placement));
                Top = top;
                Placement = placement;
                InversePlacement = placement.Inverse();
            }

            internal ProposedConstruction Top { get; }
            internal TransformationMatrix Placement { get; }
            internal TransformationMatrix InversePlacement { get; }
        }
    }
}
