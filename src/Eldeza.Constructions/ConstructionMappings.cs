using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.Constructions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions;

/// <summary>
/// Extracts mapping data produced by the construction mapping.
/// </summary>
[RequiresDependencyInversion]
public static class ConstructionMappings
{
    /// <summary>
    /// Attempts to get mapped construction id from <see cref="IConstructionMapping"/> of a specified instance.
    /// </summary>
    /// <param name="instance">Instance being inspected.</param>
    /// <param name="constructionId">Value of <see cref="IConstructionMapping.HostConstructionId"/> if exists; otherwise <see cref="ProductInstanceId.Empty"/>.</param>
    /// <returns>
    /// <c>true</c> when mapping id was found; otherwise <c>false</c>.
    /// </returns>
    public static bool TryGetConstructionFromMapping(
        IReadOnlyProductInstance instance,
        out ProductInstanceId constructionId)
    {
        Guard.ThrowIf.Argument.IsNull(instance);
        // The transient family is read even when it is not attached, so untied instances still
        // report their mapping. An empty id means there is no mapping.
        constructionId = instance.GetTransientFamilyEvenIfNotAttached<IConstructionMapping>().Facade().HostConstructionId;
        return constructionId.IsValid;
    }

    /// <summary>
    /// Translates the id of <paramref name="product"/> as root product instance into an id relative to the host construction tree.
    /// The top instance of the id points to nested product instance, which represents the <paramref name="product"/> instance.
    /// </summary>
    /// <param name="product">The product whose construction tree is being traversed (typically the product being mapped/modified).</param>
    /// <param name="constructionId">The id of a nested product instance (relative to <paramref name="product"/>) containing the target construction.</param>
    /// <param name="constructionInTreeId">If the id could be translated - the construction tree id relative to <paramref name="product"/> (e.g. root<->room[node/0/0, node/0/1/2]).</param>
    /// <returns>
    /// <c>true</c> if the id was translated into <paramref name="constructionInTreeId"/> relative to the <paramref name="product"/> construction tree;
    /// <c>false</c> if the id doesn't lead to any construction instance.
    /// </returns>
    /// <remarks>
    /// Id must point fully to the construction instance, like root instance is a direct child of a host product directly:
    /// <code>id.From(host).NestedObjectCount == 1</code>
    /// <para>Host root constructions always has at least one <paramref name="constructionId"/> instance at <paramref name="product"/>.</para>
    /// <para>
    /// All instances from the construction tree path (to the root construction) has to have a construction mapping defined,
    /// and such mapped instances are accessible by <see cref="NestedInstances"/> enumerable by only immediate children instances.
    /// </para>
    /// </remarks>
    public static bool TryTranslateToConstructionTree(
        IReadOnlyProduct product,
        ProductInstanceId constructionId,
        out ProductInstanceId constructionInTreeId)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        // All references to objects in the host construction tree instance mapping are written as children of the root construction
        // according to the specification ("всегда с него (из корня дерева конструкции) и дальше по дереву начиная с него относительно экземпляра корневой конструкции").
        // But with the pre-mapping the construction tree, mapped from a constructions tree inside of a component may have its own mapping relative to intermediate instances
        // In that case it must be re-mapped relative to the root construction being mapped.

        constructionInTreeId = constructionId;

        List<ProductInstanceId> restJumps = new();
        IReadOnlyProduct currentHostProduct  = product;
        ProductInstanceId restMapping = constructionId;

        // Each pass consumes the first context step of the id. It descends one nested product and
        // records that instance's mapping, until it reaches the root construction or the context
        // runs out.
        while (restMapping.IsContextEmpty == false)
        {
            ContextPath nestedPath = restMapping.ContextId.RootPathId;

            if (currentHostProduct.TryGetDirectNestedInstance(nestedPath.At(0), out IReadOnlyProductInstance? nested) == false)
            {
                return false;
            }

            // Once the nested product is itself a construction, the remaining id already lies in
            // the host construction tree and needs no further jumps.
            if (nested!.Product.ContainsPredefinedFamilies<IConstruction>())
            {
                // Root construction must be child of product (and have no intermediate mapping)
                break;
            }

            // Every intermediate instance must have a mapping that is valid against its current
            // host. Otherwise the chain breaks and the whole translation fails.
            if (TryGetConstructionFromMapping(nested, out ProductInstanceId nestedMappingId) == false ||
                CanMapToHostConstruction(currentHostProduct, nested.Product, nestedMappingId, out _) == false)
            {
                // Instances without a valid mapping cannot be translated
                return false;
            }

            restJumps.Add(nestedMappingId);

            currentHostProduct = nested.Product;
            // The same data object is kept, with the first path step dropped. For example, the
            // context path a/b/c becomes b/c relative to product a.
            restMapping = new ProductInstanceId(restMapping.DataObjectId, InstanceContextId.FromPath(nestedPath.Skip(1)));
        }

        // Top instance will be root construction tree instance itself ("").
        ProductInstanceId absoluteValues = restMapping;

        // The jumps are applied in reverse, innermost first. Each one rebases the top instance
        // onto the mapping recorded at that depth, so after the loop the id is relative to the
        // outermost product's construction tree.
        for (int i = restJumps.Count - 1; i >= 0; i--)
        {
            ProductInstanceId topInstanceId = absoluteValues.GetTopInstanceId();
            ProductInstanceId restMappingId = restJumps[i];

            absoluteValues = absoluteValues.Rebase(topInstanceId, restMappingId);
        }

        // When the loop ended with an empty context and no jumps, this equals the id that was
        // passed in.
        constructionInTreeId = absoluteValues;
        return true;
    }

    /// <summary>
    /// Finds construction instances in the host root construction tree that can be mapped from a specified product component.
    /// </summary>
    /// <param name="hostRootConstruction">Root construction instance of a host construction product.</param>
    /// <param name="requiredConstructionProduct"><see cref="ProductId"/> of a product of construction being mapped.</param>
    /// <returns>
    /// Construction mapping candidates as collection of host construction id as relative path from the host root construction instance.
    /// </returns>
    public static ConstantList<ProductInstanceId> SelectMappingCandidates(
        IReadOnlyProductInstance hostRootConstruction,
        ProductId requiredConstructionProduct)
    {
        Guard.ThrowIf.Argument.IsNull(hostRootConstruction);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!requiredConstructionProduct.IsEmpty());

        return TreeConstructions.SelectByProduct(hostRootConstruction, requiredConstructionProduct);
    }

    /// <summary>
    /// Retrieves the mapped host construction ids of nested instances of <paramref name="product"/> (transient and non) independently from the tree connectivity.
    /// </summary>
    /// <param name="hostProduct">Product which instances are to be filtered by <paramref name="product"/> and have an id mapping to a construction tree instance.</param>
    /// <param name="product">Product of filtered instances.</param>
    /// <param name="excludedInstanceIds">Instance ids of objects to be excluded from the enumeration. Useful when replacing an instance of currently mapped construction (to prevent getting self).</param>
    /// <returns>
    /// Set of <see cref="ProductInstanceId"/> of mapped host constructions related to the <paramref name="hostProduct"/>.
    /// </returns>
    public static HashSet<ProductInstanceId> SelectConstructionsWithMappedInstancesOf(
        IReadOnlyProduct hostProduct,
        ProductId product,
        ConstantSet<ProductInstanceId> excludedInstanceIds)
    {
        Guard.ThrowIf.Argument.IsNull(hostProduct);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!product.IsEmpty());
        Guard.ThrowIf.Argument.IsStructNotInitialized(excludedInstanceIds.IsValid);

        HashSet<ProductInstanceId> constructionIds = new();

        // Uses the mapping of the nested instances only, so instances untied from the tree are found as well.
        foreach (IReadOnlyProductInstance instance in hostProduct.NestedInstances)
        {
            // Excluded ids are skipped so that an instance being replaced does not count its own
            // mapping.
            if (instance.Product.Id != product || excludedInstanceIds.Contains(instance.Id))
            {
                continue;
            }

            if (TryGetConstructionFromMapping(instance, out ProductInstanceId mappedConstructionId))
            {
                // A HashSet is used, so several instances mapped to the same construction give one
                // entry.
                constructionIds.Add(mappedConstructionId);
            }
        }

        return constructionIds;
    }

    /// <summary>
    /// Checks whether <paramref name="productToMap"/> can be mapped into <paramref name="hostConstructionId"/>/<paramref name="hostProduct"/>.
    /// </summary>
    /// <param name="hostProduct">Product which construction tree instance is being mapped to.</param>
    /// <param name="productToMap">Product (and construction root instance) being mapped to the construction.</param>
    /// <param name="hostConstructionId">Id of host construction instance, which root instance is being mapped to, relative to <paramref name="hostProduct"/>.</param>
    /// <param name="errorDescription">Message describing fail reason, if the product can't be mapped (not specified otherwise).</param>
    public static bool CanMapToHostConstruction(
        IReadOnlyProduct hostProduct,
        IReadOnlyProduct productToMap,
        ProductInstanceId hostConstructionId,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(hostProduct);
        Guard.ThrowIf.Argument.IsNull(productToMap);

        return TryPrepareMapping(hostProduct, productToMap, hostConstructionId, out _, out _, out errorDescription);
    }

    /// <summary>
    /// Attempts to get root construction instance of the provided <paramref name="productToMap"/>.
    /// </summary>
    /// <param name="productToMap">Product to find its mappable root construction instance.</param>
    /// <param name="rootConstruction">Found root construction instance of <paramref name="productToMap"/> product; <c>null</c> on failure.</param>
    /// <param name="errorDescription">Description of error; <c>null</c> on success.</param>
    /// <returns><c>true</c> if mappable root construction instance found; <c>false</c> otherwise.</returns>
    public static bool TryGetMappableRootConstruction(
        IReadOnlyProduct productToMap,
        [MaybeNullWhen(false)] out IReadOnlyProductInstance rootConstruction,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(productToMap);

        if (ConstructionNavigation.TryGetRootConstruction(productToMap, out rootConstruction) == false)
        {
            errorDescription = Strings.MappedProductIsNotComponentWithConstructionTree;
            return false;
        }

        // Placement and transformations are in the ISpaceGraphicModel class
        if (productToMap.ContainsPredefinedFamilies<ISpaceGraphicModel>() == false)
        {
            // rootConstruction was set by TryGetRootConstruction and is cleared here to keep the
            // contract of null on failure.
            rootConstruction = null;
            errorDescription = Strings.InsertedProductHasNoPlacementModel;
            return false;
        }

        errorDescription = null;
        return true;
    }

    /// <summary>
    /// Maps (manually or automatically) instance of the specified product (and its <b>root construction</b> child) to the specified host construction id.
    /// <para>
    /// If the mapped instance is not aligned with the host construction, its placement is modified accordingly.
    /// </para>
    /// </summary>
    /// <param name="hostProduct">Host product being modified.</param>
    /// <param name="instanceToMap">Instance with a product with construction tree being mapped.</param>
    /// <param name="hostConstructionId">The host construction id to map to (relative id inside of construction tree).</param>
    /// <param name="errorDescription">Description of error. <c>null</c> on success.</param>
    /// <returns><c>true</c> if mapping succeeded; <c>false</c> otherwise.</returns>
    public static bool TryMapToHostConstruction(
        IProduct hostProduct,
        IProductInstance instanceToMap,
        ProductInstanceId hostConstructionId,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(hostProduct);
        Guard.ThrowIf.Argument.IsNull(instanceToMap);

        if (TryPrepareInstanceMapping(hostProduct, instanceToMap, hostConstructionId, out TransformationMatrix hostConstructionPlacement, out TransformationMatrix rootConstructionToMapPlacement, out errorDescription) == false)
        {
            return false;
        }

        // The placement is only rewritten when it is misaligned, which avoids edits that change
        // nothing.
        if (IsAlignedWithHostConstruction(instanceToMap.AsReadOnly(), rootConstructionToMapPlacement, hostConstructionPlacement) == false)
        {
            WritePlacement(instanceToMap, hostConstructionPlacement, rootConstructionToMapPlacement);
        }

        // The mapping is written after the placement, so both describe the same alignment once the
        // method returns.
        WriteMappingIfChanged(instanceToMap, hostConstructionId);
        errorDescription = null;
        return true;
    }

    /// <summary>
    /// Maps an instance to a host construction only when its root construction is already aligned with the host construction placement.
    /// </summary>
    /// <remarks>
    /// Unlike <see cref="TryMapToHostConstruction"/> this never alters the placement; it succeeds only when the instance
    /// is already placed in accordance with the host construction.
    /// </remarks>
    public static bool TryMapAlignedToHostConstruction(
        IProduct hostProduct,
        IProductInstance instanceToMap,
        ProductInstanceId hostConstructionId)
    {
        Guard.ThrowIf.Argument.IsNull(hostProduct);
        Guard.ThrowIf.Argument.IsNull(instanceToMap);

        if (TryPrepareInstanceMapping(hostProduct, instanceToMap, hostConstructionId, out TransformationMatrix hostConstructionPlacement, out TransformationMatrix rootConstructionToMapPlacement, out _) == false ||
            IsAlignedWithHostConstruction(instanceToMap.AsReadOnly(), rootConstructionToMapPlacement, hostConstructionPlacement) == false)
        {
            return false;
        }

        WriteMappingIfChanged(instanceToMap, hostConstructionId);
        return true;
    }

    private static bool TryPrepareInstanceMapping(
        IProduct hostProduct,
        IProductInstance instanceToMap,
        ProductInstanceId hostConstructionId,
        out TransformationMatrix hostConstructionPlacement,
        out TransformationMatrix rootConstructionToMapPlacement,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        hostConstructionPlacement = TransformationMatrix.Identity;
        rootConstructionToMapPlacement = TransformationMatrix.Identity;

        // Only direct children of the host product can be mapped. Nested instances have a
        // non-empty context.
        if (instanceToMap.Id.IsContextEmpty == false)
        {
            errorDescription = Strings.MappingAllowedOnlyOnTopInstance;
            return false;
        }

        // Only the model ids are compared, so the instance must come from the host product's
        // model.
        if (instanceToMap.Id.DataObjectId.ModelId != hostProduct.Id.ModelId)
        {
            errorDescription = Strings.InstanceToMapDoesNotBelongToHostProduct;
            return false;
        }

        return TryPrepareMapping(hostProduct.AsReadOnly(), instanceToMap.Product.AsReadOnly(), hostConstructionId, out hostConstructionPlacement, out rootConstructionToMapPlacement, out errorDescription);
    }

    private static bool IsAlignedWithHostConstruction(
        IReadOnlyProductInstance instance,
        TransformationMatrix rootConstructionToMapPlacement,
        TransformationMatrix hostConstructionPlacement) =>
        ConstructionPlacements.AlignsWith(PlacementExtensions.GetPlacement(instance) * rootConstructionToMapPlacement, hostConstructionPlacement);

    private static void WriteMappingIfChanged(IProductInstance instance, ProductInstanceId hostConstructionId)
    {
        // A mapping is written when none exists or when it differs, so remapping to the same id
        // leaves the model unchanged.
        if (TryGetConstructionFromMapping(instance.AsReadOnly(), out ProductInstanceId mapping) == false || mapping != hostConstructionId)
        {
            WriteMapping(instance, hostConstructionId);
        }
    }

    // Resolves the root construction to map, its placement and the host construction placement.
    private static bool TryPrepareMapping(
        IReadOnlyProduct hostProduct,
        IReadOnlyProduct productToMap,
        ProductInstanceId hostConstructionId,
        out TransformationMatrix hostConstructionPlacement,
        out TransformationMatrix rootConstructionToMapPlacement,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        hostConstructionPlacement = TransformationMatrix.Identity;
        rootConstructionToMapPlacement = TransformationMatrix.Identity;

        if (TryGetMappableRootConstruction(productToMap, out IReadOnlyProductInstance? rootConstruction, out errorDescription) == false)
        {
            return false;
        }

        if (ConstructionNavigation.TryGetConstructionInTree(hostProduct, hostConstructionId, out IReadOnlyProductInstance? hostConstruction, out hostConstructionPlacement) == false)
        {
            // The two messages separate a host that has no construction tree at all from a target
            // id that is simply not found in an existing tree.
            errorDescription = ConstructionNavigation.HasConstructionTrees(hostProduct) ? Strings.MappingTargetIsNotInHostTree : Strings.HostProductHasNoConstructionTree;
            return false;
        }

        // Host product is not checked here to allow target products to be processed independently,
        // but target construction instance product must match the construction product being mapped
        if (hostConstruction!.Product.Id.Equals(rootConstruction!.Product.Id) == false)
        {
            errorDescription = Strings.MappingTargetProductMismatch;
            return false;
        }

        rootConstructionToMapPlacement = PlacementExtensions.GetPlacement(rootConstruction);
        errorDescription = null;
        return true;
    }

    private static void WritePlacement(
        IProductInstance instance,
        TransformationMatrix hostConstructionPlacement,
        TransformationMatrix rootConstructionToMapPlacement)
    {
        // This solves instance × root = host for the instance: instance = host × root⁻¹. If root
        // is a translation by (2,0,0) and host by (10,0,0), the instance becomes a translation by
        // (8,0,0).
        TransformationMatrix newPlacement = hostConstructionPlacement * rootConstructionToMapPlacement.Inverse();

        instance
            .GetPredefinedFamilyOrThrow<ISpaceGraphicModel>()
            .EditableFacade()
            .SetProperty(m => m.Transformation, newPlacement);
    }

    private static void WriteMapping(IProductInstance instance, ProductInstanceId hostConstructionId)
    {
        // Mapping can be set when IConstructionMapping exists but the instance is untied
        instance
            .GetTransientFamilyEvenIfNotAttached<IConstructionMapping>()
            .EditableFacade()
            .SetProperty(mapping => mapping.HostConstructionId, hostConstructionId);
    }
}
