/*
 * Writes the instance maps of each mapped product into the repository and prunes instances that no
 * map claims. For each product it builds a NestedInstanceCache and first matches every instance
 * map against existing nested instances. It then publishes each map, creating a repository
 * instance where no match was found, and writes its key and other properties. Nested instances of
 * the model's project that no map claims are removed from the product. Errors and removal notices
 * go into one diagnostic log, which becomes the returned result.
 */
using System;
using System.Collections.Generic;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Api.CollaborationRepository.Publishing;

internal sealed class ProductInstancesPublisher : IProductInstancesPublisher
{
    private readonly IProductInstanceMapper _productInstanceMapper;

    public ProductInstancesPublisher(IProductInstanceMapper productInstanceMapper)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceMapper);

        _productInstanceMapper = productInstanceMapper;
    }

    public OperationResult<Unit> PublishProductInstances(ExchangeModelMap publishModelMap, IPropertyMapper propertyMapper)
    {
        Guard.ThrowIf.Argument.IsNull(propertyMapper);
        Guard.ThrowIf.Argument.IsNull(publishModelMap);

        OperationDiagnosticLog diagnosticLog = new OperationDiagnosticLog();

        foreach (ProductMap productMap in publishModelMap.Products)
        {
            // An unmapped product gets an error and is skipped entirely, so none of its instances
            // are matched, created or removed.
            if (!productMap.IsMapped)
            {
                diagnosticLog.Report(Diagnostics.ProductNotMapped(productMap), OutputLevel.Error);
                continue;
            }

            var nestedInstanceCache = new NestedInstanceCache(productMap);

            // All maps are matched before any is published. The cache was filled in its
            // constructor, so instances created during publishing are never matching candidates.
            MapProductInstances(nestedInstanceCache, productMap, propertyMapper);

            PublishProduct(nestedInstanceCache, publishModelMap.ExchangeModel.ProjectId, propertyMapper, diagnosticLog);
        }

        return diagnosticLog.ToOperationResult();
    }

    private void MapProductInstances(NestedInstanceCache nestedInstanceCache, ProductMap productMap, IPropertyMapper propertyMapper)
    {
        foreach (ProductInstanceMap productInstanceMap in productMap.ProductInstances)
        {
            _productInstanceMapper.TryMap(nestedInstanceCache, productInstanceMap, propertyMapper);
        }
    }

    private void PublishProduct(NestedInstanceCache nestedInstanceCache, Guid projectId, IPropertyMapper propertyMapper, OperationDiagnosticLog operationDiagnosticLog)
    {
        // all instances in project must be published
        HashSet<IProductInstance> notUsedProductInstances = new(nestedInstanceCache.GetInstancesForProject(projectId));
        // The removal set uses the model's project id, not each instance's key properties, so
        // nested instances tagged with another project or with none are never removed. Example:
        // the project holds A, B and C; two maps match A and C, and a third creates D. B is left
        // over and removed.
        foreach (ProductInstanceMap productInstanceMap in nestedInstanceCache.Product.ProductInstances)
        {
            PublishProductInstance(nestedInstanceCache.Product, productInstanceMap, propertyMapper, operationDiagnosticLog);
            notUsedProductInstances.Remove(productInstanceMap.ProductInstance);
        }

        // remove all instances that were not matched
        if (notUsedProductInstances.Count > 0)
            RemoveInstances(nestedInstanceCache.Product, notUsedProductInstances, operationDiagnosticLog);
    }

    private static void RemoveInstances(ProductMap product, IReadOnlyCollection<IProductInstance> instancesToRemove, OperationDiagnosticLog operationDiagnosticLog)
    {
        // The product name is read once, and each instance name is read before that instance is
        // removed, for the message.
        string productName = product.Product.GetPredefinedFamilyOrThrow<IProductName>().Facade().Name;

        foreach (IProductInstance instance in instancesToRemove)
        {
            string instanceName = instance.GetPredefinedFamilyOrThrow<IProductName>().Facade().Name;

            // Removal goes by the instance's data object id. The message is reported without an
            // explicit output level.
            product.Product.RemoveProductInstance(instance.Id.DataObjectId);

            operationDiagnosticLog.Report(Messages.RemovingInstanceFromProduct(instanceName, productName));
        }
    }

    private void PublishProductInstance(ProductMap product, ProductInstanceMap productInstanceMap, IPropertyMapper propertyMapper, OperationDiagnosticLog operationDiagnosticLog)
    {
        // A map whose linked product is not mapped can't be created or written, so it is reported
        // and skipped.
        if (!productInstanceMap.Product.IsMapped)
        {
            operationDiagnosticLog.Report(Diagnostics.ProductInstanceProductNotMapped(productInstanceMap), OutputLevel.Error);
            return;
        }

        // not matched with any nested instance -> create new
        if (!productInstanceMap.IsMapped)
        {
            // The new instance is created under the published product from the linked product's
            // repository product.
            productInstanceMap.Map(product.Product.NewProductInstance(productInstanceMap.Product.Product));
        }

        // Key properties are written before other properties, and a failure in either is reported
        // without stopping the other.
        if (!propertyMapper.TryMap(productInstanceMap.ProductInstance, productInstanceMap.KeyPropertiesMap, true))
        {
            operationDiagnosticLog.Report(Diagnostics.ProductInstanceKeyPropertiesMappingFailed(productInstanceMap), OutputLevel.Error);
        }

        if (!propertyMapper.TryMap(productInstanceMap.ProductInstance, productInstanceMap.PropertiesMap, true))
        {
            operationDiagnosticLog.Report(Diagnostics.ProductInstancePropertiesMappingFailed(productInstanceMap), OutputLevel.Error);
        }
    }
}
