/*
 * For each product that contains old buildings or levels and has a root construction, decides for
 * every nested instance whether it must be aligned to a construction product. It then tries the
 * mapping candidates under the root construction. An instance that needs alignment but matches no
 * candidate is added to the summary and its id is collected. The static entry point builds one
 * mapper, feeds it every product, and returns the collected ids as a constant set.
 */
namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion;

using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

internal sealed class ConversionInsertionMappings
{
    private readonly ConvertedConstructions _constructions;
    private readonly RootConstructionProductCache _rootConstructionProducts;
    private readonly ConversionSummary _summary;

    /// <summary>
    /// The builder starts empty and is turned into the result only once, after all products have
    /// been processed.
    /// </summary>
    private ConstantSet<ProductInstanceId>.Builder _instancesReportedAsNotAligned =
        ConstantSet.CreateBuilder<ProductInstanceId>(0);

    private ConversionInsertionMappings(ConvertedConstructions constructions,
        RootConstructionProductCache rootConstructionProducts, ConversionSummary summary)
    {
        _constructions = constructions;
        _rootConstructionProducts = rootConstructionProducts;
        _summary = summary;
    }

    internal static ConstantSet<ProductInstanceId> MapAlignedAndReportNotAlignedInstances(
        ReadOnlyList<IProduct> productsContainingOldBuildingsOrLevels, ConvertedConstructions constructions,
        RootConstructionProductCache rootConstructionProducts, ConversionSummary summary)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(productsContainingOldBuildingsOrLevels.IsValid,
            nameof(productsContainingOldBuildingsOrLevels));

        Guard.ThrowIf.Argument.IsNull(constructions, nameof(constructions));
        Guard.ThrowIf.Argument.IsNull(rootConstructionProducts, nameof(rootConstructionProducts));
        Guard.ThrowIf.Argument.IsNull(summary, nameof(summary));

        var mapper = new ConversionInsertionMappings(constructions, rootConstructionProducts, summary);

        foreach (var product in productsContainingOldBuildingsOrLevels)
        {
            mapper.MapInstancesOfProduct(product);
        }

        return mapper._instancesReportedAsNotAligned.MoveToConstant();
    }

    private void MapInstancesOfProduct(IProduct product)
    {
        var readOnlyProduct = product.AsReadOnly();

        // A product without a root construction is skipped without any report, because there is
        // nothing to map its instances onto.
        if (!ConstructionNavigation.TryGetRootConstruction(readOnlyProduct, out var rootConstruction))
        {
            return;
        }

        // Both flags depend only on the product, so they are computed once rather than for each
        // instance.
        var isProductRootAddedByConversion = _constructions.IsRootAddedByConversion(product.Id);
        var hasProductReplacedOldInstances = _constructions.HasReplacedOldInstances(product.Id);

        foreach (var instance in product.NestedInstances)
        {
            // An instance that needs no construction, or maps onto an aligned one, is skipped.
            // Only an instance that needs one and fails to map gets reported.
            if (!TryGetRequiredConstructionProduct(readOnlyProduct, instance, isProductRootAddedByConversion,
                    hasProductReplacedOldInstances, out var requiredConstructionProduct) ||
                TryMapToAlignedConstruction(product, instance, rootConstruction, requiredConstructionProduct))
            {
                continue;
            }

            _summary.Add(Strings.InstanceWithTreeNotAligned, readOnlyProduct, instance.GetProductInstanceName());
            _instancesReportedAsNotAligned.Add(instance.Id);
        }
    }

    private bool TryGetRequiredConstructionProduct(IReadOnlyProduct product, IProductInstance instance,
        bool isProductRootAddedByConversion, bool hasProductReplacedOldInstances,
        out ProductId requiredConstructionProduct)
    {
        requiredConstructionProduct = ProductId.Empty;
        var readOnlyInstance = instance.AsReadOnly();
        var instanceProduct = readOnlyInstance.Product;

        // The root counts as added by conversion if it was added either to the containing product
        // or to the instance's own product.
        var isInstanceProductRootAddedByConversion = isProductRootAddedByConversion ||
                                                     _constructions.IsRootAddedByConversion(instanceProduct.Id);

        // Example: if neither product got a root from conversion and the product replaced no old
        // instances, the instance needs no construction.
        if (!isInstanceProductRootAddedByConversion && !hasProductReplacedOldInstances)
        {
            return false;
        }

        if (!_rootConstructionProducts.TryGetRootConstructionProduct(instanceProduct, out var constructionProduct))
        {
            return false;
        }

        // An instance that already has a construction mapping needs no new one.
        if (ConstructionMappings.TryGetConstructionFromMapping(readOnlyInstance, out _))
        {
            return false;
        }

        // When only the replaced-old-instances flag applies, the instance qualifies only if its
        // current level is an old instance that was replaced.
        if (!isInstanceProductRootAddedByConversion && !IsOnReplacedOldLevel(product, readOnlyInstance))
        {
            return false;
        }

        requiredConstructionProduct = constructionProduct;
        return true;
    }

    private bool IsOnReplacedOldLevel(IReadOnlyProduct product, IReadOnlyProductInstance instance)
    {
        // The level field is read even when the family is not attached, and its LevelId is then
        // checked against the replaced old instances of the product.
        var allLevelsInstanceField = instance
            .GetTransientFamilyEvenIfNotAttached<Eldeza.ModelsRepository.BasicData.Levels.IProductCurrentLevel>();

        var levelId = allLevelsInstanceField.Facade().LevelId;
        return _constructions.IsReferencedOldInstanceReplaced(product, levelId);
    }

    private static bool TryMapToAlignedConstruction(IProduct product, IProductInstance instance,
        IReadOnlyProductInstance rootConstruction, ProductId requiredConstructionProduct)
    {
        // Candidates are tried in the order they are selected, and the first one that maps
        // successfully ends the search.
        foreach (var mappingCandidate in
                 ConstructionMappings.SelectMappingCandidates(rootConstruction, requiredConstructionProduct))
        {
            if (ConstructionMappings.TryMapAlignedToHostConstruction(product, instance, mappingCandidate))
            {
                return true;
            }
        }

        return false;
    }
}
