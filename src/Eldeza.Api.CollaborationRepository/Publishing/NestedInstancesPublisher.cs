/*
 * Publishes the product instances nested in a set of owner products and returns a map from each
 * exchange instance to its repository instance. For each owner, matched instances are fetched from
 * the repository by id. Unmatched instances are created on the owner's published product, pointing
 * to the instanced product published for their target, and missing properties are reported. After
 * all of an owner's instances are handled, its obsolete repository instances are removed and each
 * removal is logged.
 */
using System.Collections.Generic;
namespace Eldeza.Api.CollaborationRepository.Publishing;

using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Matching;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;

internal sealed class NestedInstancesPublisher
{
    public ConstantDictionary<IReadOnlyExchangeProductInstance, IProductInstance> Publish(
        RepositoryWriteAccess access,
        IEnumerable<IReadOnlyExchangeProduct> owners,
        ProductsPublication productsPublication,
        ProductInstancesMatch matchedInstances,
        OperationDiagnosticLog operationDiagnosticLog)
    {
        Guard.ThrowIf.Argument.IsNull(owners);
        Guard.ThrowIf.Argument.IsNull(productsPublication);
        Guard.ThrowIf.Argument.IsNull(matchedInstances);
        Guard.ThrowIf.Argument.IsNull(operationDiagnosticLog);

        // Reference comparison keeps each exchange instance as its own key, even if another
        // instance compares equal by value.
        var publishedInstancesBuilder = ConstantDictionary.CreateBuilder<IReadOnlyExchangeProductInstance, IProductInstance>(ReferenceEqualityComparer.Instance);

        ReadOnlyDictionary<IReadOnlyExchangeProduct, IProduct> products = productsPublication.Products;
        ReadOnlyDictionary<IReadOnlyExchangeProduct, IProduct> instancedProducts = productsPublication.InstancedProducts;

        foreach (var owner in owners)
        {
            var product = PublishedObjects.Get(products, owner);

            foreach (var productInstance in owner.ProductInstances)
            {
                // A matched instance reuses the existing repository instance. Otherwise a new
                // instance is created on the owner's product, targeting the InstancedProducts
                // entry for the instance's product rather than the Products entry.
                // InstancedProductsPublisher.Publish adds such an entry only for products that
                // have an unmatched instance, which is the only case in which this lookup runs.
                var repositoryInstance = matchedInstances.Matched.TryGetValue(productInstance, out var repositoryProductInstance)
                    ? access.GetProductInstance(repositoryProductInstance.Id)
                    : product.NewProductInstance(PublishedObjects.Get(instancedProducts, productInstance.Product));

                // Missing properties are only reported; the instance is still added to the result.
                ReportMissingProperties(productInstance, repositoryInstance, operationDiagnosticLog);

                publishedInstancesBuilder.Add(productInstance, repositoryInstance);
            }

            // Removal runs after all current instances of the owner are published, and only for
            // owners that have an entry in ObsoleteByOwner.
            if (matchedInstances.ObsoleteByOwner.TryGetValue(owner, out var obsoleteInstances))
            {
                RemoveInstances(product, obsoleteInstances, operationDiagnosticLog);
            }
        }

        return publishedInstancesBuilder.MoveToConstant();
    }

    [SideEffects(SideEffects.DebugCodeExecution)]
    private static void ReportMissingProperties(IReadOnlyExchangeProductInstance productInstance, IProductInstance repositoryInstance, OperationDiagnosticLog operationDiagnosticLog)
    {
        if (!PropertyLookup.ContainsAll(repositoryInstance, productInstance.KeyProperties))
        {
            operationDiagnosticLog.Report(Diagnostics.ProductInstanceKeyPropertiesNotFound(productInstance), OutputLevel.Error);
        }

        if (!PropertyLookup.ContainsAll(repositoryInstance, productInstance.Properties))
        {
            operationDiagnosticLog.Report(Diagnostics.ProductInstancePropertiesNotFound(productInstance), OutputLevel.Error);
        }
    }

    [SideEffects]
    private static void RemoveInstances(IProduct owner, ConstantList<IReadOnlyProductInstance> obsoleteInstances, OperationDiagnosticLog operationDiagnosticLog)
    {
        // The owner's name is read once and used in every removal message.
        var productName = owner.GetPredefinedFamilyOrThrow<Eldeza.ModelsRepository.BasicData.IProductName>().Facade().Name;

        foreach (var obsoleteInstance in obsoleteInstances)
        {
            // Each instance's name is read before the instance is removed, so the message can
            // still include it.
            var instanceName = obsoleteInstance.GetPredefinedFamilyOrThrow<Eldeza.ModelsRepository.BasicData.IProductName>().Facade().Name;

            owner.RemoveProductInstance(obsoleteInstance.Id.DataObjectId);

            operationDiagnosticLog.Report(Messages.RemovingInstanceFromProduct(instanceName, productName));
        }
    }
}
