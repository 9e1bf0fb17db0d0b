/*
 * Classifies the repository's products and builds an immutable analysis of those that nest old
 * buildings or levels or insert a root construction, together with the existing construction
 * products those insertions reach. Analyze is the entry point: it selects products through a fresh
 * kind cache and, only when some product contains old buildings or levels, creates an analyzer
 * whose AnalyzeProducts reads each such product's direct buildings, levels and relevant
 * insertions. It then walks every root construction insertion: the inserted construction's nested
 * construction tree is collected depth-first, and afterwards the constructions enclosing those
 * roots are found through backward references and collected as well. One kind cache is shared by
 * the analyzer and its collector, and the collector records each construction product at most
 * once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.Constructions.OldLevelsConversion;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion;

internal sealed class OldBuildingsAndLevelsAnalyzer
{
    /// <summary>
    /// Shared with the collector created in the constructor, so both classify products through the
    /// same cache.
    /// </summary>
    private readonly OldOrNewConstructionKindCache _productKinds;
    private readonly ProductsForConversion _products;
    private readonly IRepositoryReadAccess _access;
    private readonly IConcurrentBackwardReferenceProvider _backwardReferenceProvider;
    private readonly ExistingConstructionsCollector _existingConstructions;

    private OldBuildingsAndLevelsAnalyzer(OldOrNewConstructionKindCache productKinds, ProductsForConversion products,
        IRepositoryReadAccess access, IConcurrentBackwardReferenceProvider backwardReferenceProvider)
    {
        _productKinds = productKinds;
        _products = products;
        _access = access;
        _backwardReferenceProvider = backwardReferenceProvider;
        _existingConstructions = new ExistingConstructionsCollector(productKinds, access, backwardReferenceProvider);
    }

    internal static OldBuildingsAndLevelsAnalysis Analyze(IRepositoryReadAccess access,
        IConcurrentBackwardReferenceProvider backwardReferenceProvider)
    {
        Guard.ThrowIf.Argument.IsNull(access, nameof(access));
        Guard.ThrowIf.Argument.IsNull(backwardReferenceProvider, nameof(backwardReferenceProvider));

        // A new cache per Analyze call, filled while products are selected and reused for every
        // later kind lookup.
        OldOrNewConstructionKindCache productKinds = new();
        ProductsForConversion products =
            ProductsForConversion.Select(access.GetProducts().ToReadOnly(), productKinds);

        // When no product contains old buildings or levels, the analysis is empty even if some
        // products insert a root construction; those are not analyzed.
        if (products.ContainingOldBuildingsOrLevels.Count == 0)
            return new OldBuildingsAndLevelsAnalysis(ConstantList<AnalyzedProduct>.Empty,
                ConstantList<ExistingConstructionProduct>.Empty);

        OldBuildingsAndLevelsAnalyzer analyzer =
            new(productKinds, products, access, backwardReferenceProvider);
        return analyzer.AnalyzeProducts();
    }

    /// <summary>
    /// Instances without a space graphic model facade are treated as placed at the identity
    /// transformation.
    /// </summary>
    private static TransformationMatrix ReadPlacement(IReadOnlyProductInstance instance) =>
        instance.TryGetPredefinedFacade<ISpaceGraphicModel>(out ISpaceGraphicModel? model)
            ? model.Transformation
            : TransformationMatrix.Identity;

    /// <summary>
    /// Captures the instance id, inserted product id, placement and the construction family's
    /// number and name; used for root construction insertions and for child insertions inside
    /// collected construction trees.
    /// </summary>
    private static ExistingConstructionInsertion ReadConstructionInsertion(IReadOnlyProductInstance insertion)
    {
        IConstruction construction =
            ConstructionInsertionFamilies.GetConstructionFamily(insertion).Facade();
        return new ExistingConstructionInsertion(insertion.Id, insertion.Product.Id, ReadPlacement(insertion),
            construction.Number, construction.Name);
    }

    private static OldBuildingInstance ReadBuilding(IReadOnlyProductInstance buildingInstance)
    {
        IBuilding building = buildingInstance.GetPredefinedFacadeOrThrow<IBuilding>();
        return new OldBuildingInstance(buildingInstance.Id, building.BuildingName, ReadPlacement(buildingInstance));
    }

    /// <summary>
    /// The insertion-owner mapping check runs first, so when both checks fail only its error is
    /// returned; the string converts implicitly to a present Optional, and None means both checks
    /// passed.
    /// </summary>
    private Optional<string> FindRootConstructionReplacementError(IReadOnlyProduct product)
    {
        if (RootConstructionReplacement.IsMappedInInsertionOwner(product, _access, _backwardReferenceProvider,
            out string? error))
            return error;

        if (!RootConstructionReplacement.CanReplaceRootConstruction(product, out error))
            return error;

        return Optional<string>.None;
    }

    /// <summary>
    /// Capacity is an upper bound: the second loop skips owners already added by the first. With
    /// three products containing old levels and two root insertions, one of whose owners is among
    /// the three, capacity is 5 and the result holds 4 entries.
    /// </summary>
    private OldBuildingsAndLevelsAnalysis AnalyzeProducts()
    {
        ConstantList<IReadOnlyProduct> productsContainingOldBuildingsOrLevels =
            _products.ContainingOldBuildingsOrLevels;
        ConstantList<(IReadOnlyProduct OwnerProduct, IReadOnlyProductInstance Insertion)> productsWithConstructions =
            _products.WithRootConstruction;
        ConstantList<AnalyzedProduct>.Builder result = ConstantList.CreateBuilder<AnalyzedProduct>(
            productsContainingOldBuildingsOrLevels.Count + productsWithConstructions.Count);

        foreach (IReadOnlyProduct product in productsContainingOldBuildingsOrLevels)
        {
            AnalyzedProduct analyzedProduct = ReadProductContainingOldBuildingsOrLevels(product);
            result.Add(analyzedProduct);
        }

        // May hold the same construction more than once when several owners insert it;
        // SelectEnclosingConstructions removes the duplicates.
        List<IReadOnlyProduct> rootConstructionProducts =
            new(productsWithConstructions.Count);

        foreach ((IReadOnlyProduct ownerProduct, IReadOnlyProductInstance insertion) in productsWithConstructions)
        {
            IReadOnlyProduct rootConstruction = insertion.Product;
            // Returns at once when this construction was already collected through an earlier
            // owner or as a nested construction.
            _existingConstructions.CollectTree(rootConstruction);
            rootConstructionProducts.Add(rootConstruction);

            // Owners that also contain old buildings or levels already got a full entry in the
            // first loop, so only the remaining owners get an entry with empty lists and no
            // replacement error.
            if (!_products.IsContainingOldBuildingsOrLevels(ownerProduct.Id))
                result.Add(AnalyzedProduct.WithRootConstruction(ownerProduct.Id, ownerProduct.GetProductName(),
                    ConstantList<OldBuildingInstance>.Empty, ConstantList<OldLevelInstance>.Empty,
                    ConstantList<AnalyzedProductInstance>.Empty, ReadConstructionInsertion(insertion),
                    Optional<string>.None));
        }

        // Runs after every root tree is collected, so enclosing trees add the roots only as child
        // insertions without walking them again; MoveToConstant then hands over the collector's
        // builder.
        _existingConstructions.CollectTreesEnclosingRoots(rootConstructionProducts.ToReadOnly());
        return new OldBuildingsAndLevelsAnalysis(result.MoveToConstant(),
            _existingConstructions.MoveToConstant());
    }

    /// <summary>
    /// Produces one of three variants: with a single root construction (plus an optional
    /// replacement error), with an error that prevents inserting one, or without a root
    /// construction.
    /// </summary>
    private AnalyzedProduct ReadProductContainingOldBuildingsOrLevels(IReadOnlyProduct product)
    {
        ReadTopInstances(product, out ConstantList<OldBuildingInstance> buildings,
            out ConstantList<OldLevelInstance> levels,
            out ConstantList<AnalyzedProductInstance> insertions);
        string productName = product.GetProductName();

        if (_products.TryGetRootConstruction(product.Id, out IReadOnlyProductInstance? rootConstructionInsertion))
        {
            ExistingConstructionInsertion crownInsertion = ReadConstructionInsertion(rootConstructionInsertion);
            // Replacement is checked only when the product has at least one old building; a
            // product with levels only never gets a replacement error.
            Optional<string> rootConstructionReplacementError =
                buildings.Count > 0 ? FindRootConstructionReplacementError(product) : Optional<string>.None;
            return AnalyzedProduct.WithRootConstruction(product.Id, productName, buildings, levels, insertions,
                crownInsertion, rootConstructionReplacementError);
        }

        // Reached when the product has no single root construction; this checks whether it could
        // not receive one at all.
        if (TryFindRootConstructionInsertionError(product, out string? rootConstructionError))
            return AnalyzedProduct.WithRootConstructionInsertionError(product.Id, productName, buildings, levels,
                insertions, rootConstructionError);

        return AnalyzedProduct.WithoutRootConstruction(product.Id, productName, buildings, levels, insertions);
    }

    /// <summary>
    /// Looks only at direct nested instances, classifying each once. Construction instances are
    /// skipped here because the root construction is read separately, and other insertions are kept
    /// only when the inserted product is itself analyzed.
    /// </summary>
    private void ReadTopInstances(IReadOnlyProduct product, out ConstantList<OldBuildingInstance> buildings,
        out ConstantList<OldLevelInstance> levels, out ConstantList<AnalyzedProductInstance> insertions)
    {
        ConstantList<OldBuildingInstance>.Builder buildingBuilder = ConstantList.CreateBuilder<OldBuildingInstance>(0);
        ConstantList<OldLevelInstance>.Builder levelBuilder = ConstantList.CreateBuilder<OldLevelInstance>(0);
        ConstantList<AnalyzedProductInstance>.Builder insertionBuilder =
            ConstantList.CreateBuilder<AnalyzedProductInstance>(0);

        foreach (IReadOnlyProductInstance instance in product.NestedInstances)
        {
            IReadOnlyProduct nestedProduct = instance.Product;
            OldOrNewConstructionKind kind = _productKinds.GetKind(nestedProduct);

            switch (kind)
            {
                case OldOrNewConstructionKind.Building:
                    buildingBuilder.Add(ReadBuilding(instance));
                    break;
                case OldOrNewConstructionKind.ProductLevel:
                    levelBuilder.Add(ReadLevel(product, instance));
                    break;
                case OldOrNewConstructionKind.Construction:
                    break;
                case OldOrNewConstructionKind.NonRelevantProductForConversion:
                    if (IsAnalyzed(nestedProduct.Id))
                        insertionBuilder.Add(ReadInsertion(instance));
                    break;
                // An unknown kind value throws instead of being silently dropped.
                default:
                    throw new InvalidEnumArgumentException(nameof(kind), (int)kind,
                        typeof(OldOrNewConstructionKind));
            }
        }

        buildings = buildingBuilder.MoveToConstant();
        levels = levelBuilder.MoveToConstant();
        insertions = insertionBuilder.MoveToConstant();
    }

    /// <summary>
    /// Several root constructions are reported before the non-model-product check, so a product
    /// failing both gets only the first error.
    /// </summary>
    private bool TryFindRootConstructionInsertionError(IReadOnlyProduct product,
        [NotNullWhen(true)] out string? errorDescription)
    {
        if (_products.HasSeveralRootConstructions(product.Id))
        {
            errorDescription = Resources.Strings.ProductHasSeveralRootConstructions;
            return true;
        }

        if (product.ContainsPredefinedFamilies<INonModelProduct>())
        {
            errorDescription = global::Eldeza.Constructions.Resources.Strings.ConstructionsAllowedOnlyInModelProducts;
            return true;
        }

        errorDescription = null;
        return false;
    }

    /// <summary>
    /// True for products that get their own AnalyzedProduct entry: those containing old buildings
    /// or levels, or having a root construction.
    /// </summary>
    private bool IsAnalyzed(ProductId product) =>
        _products.IsContainingOldBuildingsOrLevels(product) || _products.TryGetRootConstruction(product, out _);

    private static AnalyzedProductInstance ReadInsertion(IReadOnlyProductInstance instance)
    {
        // Only a placeholder for the ref argument; its value is used only when the mapping lookup
        // succeeds.
        ProductInstanceId constructionId = default;
        Optional<ProductInstanceId> construction = ConstructionMappings.TryGetConstructionFromMapping(instance,
            ref constructionId)
            ? constructionId
            : Optional<ProductInstanceId>.None;
        return new AnalyzedProductInstance(instance.Id, instance.Product.Id, ReadPlacement(instance), construction);
    }

    /// <summary>
    /// GetPredefinedFacadeOrThrow is reached only for instances classified as ProductLevel, and the
    /// level keeps its custom option facade ids alongside label, name and placement.
    /// </summary>
    private OldLevelInstance ReadLevel(IReadOnlyProduct owner, IReadOnlyProductInstance levelInstance)
    {
        ILevel level = levelInstance.GetPredefinedFacadeOrThrow<ILevel>();
        Optional<ProductInstanceId> building = FindBuilding(owner, levelInstance);
        return new OldLevelInstance(levelInstance.Id, level.Label, level.LevelName,
            ReadPlacement(levelInstance), building,
            UserCustomOptions.ReadFacadeIds(levelInstance.AsFamilyComposition()));
    }

    /// <summary>
    /// Reads the level's building selection from its transient family even when that family is not
    /// attached. A building is returned only when the selection is set, its bottom instance id has
    /// an empty context, the owner directly nests an instance with that data object id, and that
    /// instance's product is classified as Building; a selection pointing into another product
    /// yields None.
    /// </summary>
    private Optional<ProductInstanceId> FindBuilding(IReadOnlyProduct owner, IReadOnlyProductInstance levelInstance)
    {
        InstanceId buildingId =
            levelInstance.GetTransientFamilyEvenIfNotAttached<ICurrentBuildingSelection>().Facade().BuildingId;

        if (buildingId.ContextId.IsEmpty())
            return Optional<ProductInstanceId>.None;

        ProductInstanceId directlyOwnedBuildingId = new(buildingId.GetBottomInstanceId());

        if (directlyOwnedBuildingId.IsContextEmpty &&
            owner.TryGetDirectNestedInstance(directlyOwnedBuildingId.DataObjectId,
                out IReadOnlyProductInstance? directlyOwnedBuilding) &&
            _productKinds.GetKind(directlyOwnedBuilding.Product) is OldOrNewConstructionKind.Building)
        {
            return directlyOwnedBuildingId;
        }

        return Optional<ProductInstanceId>.None;
    }

    /// <summary>
    /// Appends each construction product after the nested constructions it walked are finished, so
    /// within one walk children precede their parents in the resulting list.
    /// </summary>
    private sealed class ExistingConstructionsCollector
    {
        private readonly OldOrNewConstructionKindCache _productKinds;
        private readonly IRepositoryReadAccess _access;
        private readonly IConcurrentBackwardReferenceProvider _backwardReferenceProvider;
        // There can be inserted the same construction more than once. Collect the product only once then
        private readonly HashSet<ProductId> _collectedProducts = new();
        /// <summary>
        /// Not readonly because its contents are handed over by MoveToConstant, which is meant to
        /// be called once after all collecting.
        /// </summary>
        private ConstantList<ExistingConstructionProduct>.Builder _constructions =
            ConstantList.CreateBuilder<ExistingConstructionProduct>(0);

        internal ExistingConstructionsCollector(OldOrNewConstructionKindCache productKinds,
            IRepositoryReadAccess access, IConcurrentBackwardReferenceProvider backwardReferenceProvider)
        {
            Guard.ThrowIf.Argument.IsNull(productKinds, nameof(productKinds));
            Guard.ThrowIf.Argument.IsNull(access, nameof(access));
            Guard.ThrowIf.Argument.IsNull(backwardReferenceProvider, nameof(backwardReferenceProvider));

            _productKinds = productKinds;
            _access = access;
            _backwardReferenceProvider = backwardReferenceProvider;
        }

        /// <summary>
        /// Iterative depth-first walk with an explicit stack of enumerators instead of recursion.
        /// The top frame is advanced; when it is exhausted its product is added and the frame
        /// popped. If A nests B twice, the first insertion pushes B, which is fully collected
        /// before A resumes, so the second insertion only records a child.
        /// </summary>
        internal void CollectTree(IReadOnlyProduct rootConstructionProduct)
        {
            Guard.ThrowIf.Argument.IsNull(rootConstructionProduct, nameof(rootConstructionProduct));

            if (_collectedProducts.Contains(rootConstructionProduct.Id))
                return;

            Stack<ConstructionBeingCollected> constructionsBeingCollected =
                new();

            try
            {
                constructionsBeingCollected.Push(new ConstructionBeingCollected(rootConstructionProduct));
                while (constructionsBeingCollected.Count > 0)
                {
                    ConstructionBeingCollected collected = constructionsBeingCollected.Peek();

                    if (!collected.TryMoveToNextNestedInstance(out IReadOnlyProductInstance? nestedInstance))
                    {
                        AddCollected(collected);
                        PopAndDispose(constructionsBeingCollected);
                        continue;
                    }

                    IReadOnlyProduct nestedProduct = nestedInstance.Product;

                    // Non-construction instances are ignored, and an insertion of a product
                    // already on the stack is not even recorded as a child.
                    if (_productKinds.GetKind(nestedProduct) is not OldOrNewConstructionKind.Construction ||
                        // Prevents infinite recursion on cyclic structures
                        IsBeingCollected(constructionsBeingCollected, nestedProduct.Id))
                    {
                        continue;
                    }

                    collected.AddChild(ReadConstructionInsertion(nestedInstance));

                    // An already collected product is kept as a child insertion but its tree is
                    // not walked again.
                    if (!_collectedProducts.Contains(nestedProduct.Id))
                        constructionsBeingCollected.Push(new ConstructionBeingCollected(nestedProduct));
                }
            }
            finally
            {
                // On normal completion the stack is already empty; this disposes the remaining
                // enumerators when an exception escapes the loop.
                while (constructionsBeingCollected.Count > 0)
                    PopAndDispose(constructionsBeingCollected);
            }
        }

        /// <summary>
        /// Top constructions are collected before enclosing ones; roots without an enclosing
        /// construction also land in the top list but return early since they were collected
        /// already.
        /// </summary>
        internal void CollectTreesEnclosingRoots(ReadOnlyList<IReadOnlyProduct> rootConstructionProducts)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(rootConstructionProducts.IsValid,
                nameof(rootConstructionProducts));

            List<IReadOnlyProduct> topConstructions = new();
            List<IReadOnlyProduct> enclosingConstructions =
                SelectEnclosingConstructions(rootConstructionProducts, topConstructions);

            foreach (IReadOnlyProduct topConstruction in topConstructions)
                CollectTree(topConstruction);

            foreach (IReadOnlyProduct enclosingConstruction in enclosingConstructions)
                CollectTree(enclosingConstruction);
        }

        internal ConstantList<ExistingConstructionProduct> MoveToConstant() => _constructions.MoveToConstant();

        private static void PopAndDispose(Stack<ConstructionBeingCollected> constructionsBeingCollected) =>
            constructionsBeingCollected.Pop().Dispose();

        /// <summary>
        /// Linear scan of the stack, so the cost grows with the current nesting depth.
        /// </summary>
        private static bool IsBeingCollected(Stack<ConstructionBeingCollected> constructionsBeingCollected,
            ProductId product)
        {
            foreach (ConstructionBeingCollected collected in constructionsBeingCollected)
            {
                if (collected.Construction.Id == product)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Breadth-first walk upwards through top-level backward references, each product enqueued
        /// once. Example: root R inserted in construction C, which is inserted in a
        /// non-construction product P; R has C as enclosing, so enclosing is [C]; C has no
        /// construction referencing it, so top is [C]. C is then collected twice, the second call
        /// returning at once.
        /// </summary>
        private List<IReadOnlyProduct> SelectEnclosingConstructions(
            ReadOnlyList<IReadOnlyProduct> rootConstructionProducts, List<IReadOnlyProduct> topConstructions)
        {
            List<IReadOnlyProduct> enclosingConstructions = new();
            HashSet<ProductId> selectedProducts = new();
            Queue<IReadOnlyProduct> queue = new();

            foreach (IReadOnlyProduct rootConstruction in rootConstructionProducts)
            {
                if (selectedProducts.Add(rootConstruction.Id))
                    queue.Enqueue(rootConstruction);
            }

            while (queue.TryDequeue(out IReadOnlyProduct? construction))
            {
                bool hasEnclosingConstruction = false;

                var backwardReferences = _backwardReferenceProvider
                    .GetTopLevelBackwardReferences(construction, _access);

                foreach (IReadOnlyProductInstance backwardReference in backwardReferences)
                {
                    // The referencing product is the model that owns the top object of the
                    // referencing instance's id.
                    IReadOnlyProduct referencingProduct = _access.GetProduct(backwardReference.Id.TopObjectId.ModelId);

                    if (_productKinds.GetKind(referencingProduct) is not OldOrNewConstructionKind.Construction)
                        continue;

                    hasEnclosingConstruction = true;

                    if (selectedProducts.Add(referencingProduct.Id))
                    {
                        enclosingConstructions.Add(referencingProduct);
                        queue.Enqueue(referencingProduct);
                    }
                }

                // Roots and enclosing constructions alike become top constructions when no
                // construction-kind product references them.
                if (!hasEnclosingConstruction)
                    topConstructions.Add(construction);
            }

            return enclosingConstructions;
        }

        /// <summary>
        /// Marks the product collected before it is appended; its children are moved out, so each
        /// frame is added once, when its enumeration is exhausted.
        /// </summary>
        private void AddCollected(ConstructionBeingCollected collected)
        {
            IReadOnlyProduct product = collected.Construction;
            _collectedProducts.Add(product.Id);
            _constructions.Add(new ExistingConstructionProduct(product.Id, ConstructionKinds.GetKind(product),
                product.GetProductName(), UserCustomOptions.ReadFacadeIds(product.AsFamilyComposition()),
                collected.MoveChildrenToConstant()));
        }

        /// <summary>
        /// One stack frame of CollectTree: the construction, its enumerator over not yet visited
        /// nested instances, and the child insertions found so far; the enumerator is disposed when
        /// the frame is popped.
        /// </summary>
        private sealed class ConstructionBeingCollected : IDisposable
        {
            private readonly IEnumerator<IReadOnlyProductInstance> _notVisitedNestedInstances;
            private ConstantList<ExistingConstructionInsertion>.Builder _children =
                ConstantList.CreateBuilder<ExistingConstructionInsertion>(0);

            internal ConstructionBeingCollected(IReadOnlyProduct construction)
            {
                Guard.ThrowIf.Argument.IsNull(construction, nameof(construction));

                Construction = construction;
                _notVisitedNestedInstances = construction.NestedInstances.GetEnumerator();
            }

            internal IReadOnlyProduct Construction { get; }

            public void Dispose() => _notVisitedNestedInstances.Dispose();

            /// <summary>
            /// Advances the frame's enumerator by one nested instance per call and reports false
            /// once it is exhausted.
            /// </summary>
            internal bool TryMoveToNextNestedInstance(
                [MaybeNullWhen(false)] out IReadOnlyProductInstance nestedInstance)
            {
                if (!_notVisitedNestedInstances.MoveNext())
                {
                    nestedInstance = null;
                    return false;
                }

                nestedInstance = _notVisitedNestedInstances.Current;
                return true;
            }

            internal void AddChild(ExistingConstructionInsertion child)
            {
                Guard.ThrowIf.Argument.IsNull(child, nameof(child));
                _children.Add(child);
            }

            internal ConstantList<ExistingConstructionInsertion> MoveChildrenToConstant() =>
                _children.MoveToConstant();
        }
    }
}
