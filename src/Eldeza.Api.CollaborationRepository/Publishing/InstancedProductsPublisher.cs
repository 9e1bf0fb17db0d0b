/*
 * Works out, for every exchange product that is the target of a product instance, which repository
 * products will host that product's instances, and prepares those products to carry instance
 * values. CollectRequirements groups the instances of new products (content) and of existing
 * products (project assignments) by the product they point to. Each group merges its required
 * fields, the repository products of already matched instances, and whether any instance is still
 * unmatched. Publish resolves an instanced product for each group that has unmatched instances,
 * then adds missing families and unlocks the needed properties on every involved repository
 * product. The returned map holds only the groups that had unmatched instances.
 */
using System.Collections.Generic;
using System.Linq;
namespace Eldeza.Api.CollaborationRepository.Publishing;

using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Matching;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.Api.Repository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;

internal sealed class InstancedProductsPublisher : IInstancedProductsPublisher
{
    /// <summary>
    /// Content instances of new products need no extra role field, so only their own key and
    /// ordinary properties are prepared.
    /// </summary>
    private static readonly ConstantList<FamilyFieldId> ProductContentFields = ConstantList<FamilyFieldId>.Empty;
    /// <summary>
    /// Instances assigned to existing products also carry the project assignment field, so it is
    /// added to their required fields.
    /// </summary>
    private static readonly ConstantList<FamilyFieldId> ProjectAssignedInstanceFields = ConstantList.Create(ProjectAssignment.FieldId);

    private readonly ApiRepeaterFactory _repeaterFactory;

    public InstancedProductsPublisher(ApiRepeaterFactory repeaterFactory)
    {
        Guard.ThrowIf.Argument.IsNull(repeaterFactory);

        _repeaterFactory = repeaterFactory;
    }

    [SideEffects]
    public ConstantDictionary<IReadOnlyExchangeProduct, IProduct> Publish(
        RepositoryWriteAccess access,
        ExchangeModelStructure modelStructure,
        ExchangeModelMatch match,
        ReadOnlyDictionary<IReadOnlyExchangeProduct, IProduct> publishedProducts,
        ReadOnlyDictionary<FamilyFacadeId, IFamilyDescription> publishedFamilyDescriptions,
        OperationDiagnosticLog operationDiagnosticLog)
    {
        Guard.ThrowIf.Argument.IsNull(modelStructure);
        Guard.ThrowIf.Argument.IsNull(match);
        Guard.ThrowIf.Argument.IsStructNotInitialized(publishedProducts.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(publishedFamilyDescriptions.IsValid);
        Guard.ThrowIf.Argument.IsNull(operationDiagnosticLog);

        // Keys are compared by reference, so two exchange products with equal values still get
        // separate entries.
        var publishedInstancedProductsBuilder = ConstantDictionary.CreateBuilder<IReadOnlyExchangeProduct, IProduct>(ReferenceEqualityComparer.Instance);
        
        foreach (var requirements in CollectRequirements(modelStructure, match))
        {
            var matchedProducts = requirements.MatchedInstanceProducts;

            // An instanced product is resolved only when at least one instance has no repository
            // match. For example, a product used by one matched and one unmatched instance ends up
            // with both the matched instance's product and the new instanced product in the set.
            if (requirements.HasNewInstances)
            {
                var instancedProduct = GetInstancedProduct(access, requirements.Product, PublishedObjects.Get(publishedProducts, requirements.Product));

                publishedInstancedProductsBuilder.Add(requirements.Product, instancedProduct);
                // Adding the id to the set makes the loop below prepare the instanced product too;
                // the set ignores it if a matched instance already uses the same product.
                matchedProducts.Add(instancedProduct.ProductId);
            }

            foreach (var productId in matchedProducts)
            {
                PrepareForInstanceValues(access, access.GetProduct(productId), requirements.Fields, publishedFamilyDescriptions, operationDiagnosticLog);
            }
        }

        return publishedInstancedProductsBuilder.MoveToConstant();
    }

    [SideEffects(SideEffects.ReferentialTransparency)]
    private static IEnumerable<InstancedProductRequirements> CollectRequirements(ExchangeModelStructure modelStructure, ExchangeModelMatch match)
    {
        var requirements = new Dictionary<IReadOnlyExchangeProduct, InstancedProductRequirements>(ReferenceEqualityComparer.Instance);

        // New products are processed first. A product reached from both calls shares one
        // requirement, so its fields and matches are merged.
        AddRequirements(modelStructure.NewProducts.AsEnumerable(), match.Content, ProductContentFields, requirements);
        AddRequirements(modelStructure.ExistingProducts.AsEnumerable(), match.ProjectAssignedInstances, ProjectAssignedInstanceFields, requirements);

        return requirements.Values;
    }

    private static void AddRequirements(IEnumerable<IReadOnlyExchangeProduct> owners, ProductInstancesMatch matchedInstances, ConstantList<FamilyFieldId> roleFields, Dictionary<IReadOnlyExchangeProduct, InstancedProductRequirements> requirements)
    {
        foreach (var owner in owners)
        {
            foreach (var productInstance in owner.ProductInstances)
            {
                // Requirements are keyed by the instance's target product, not by its owner, so
                // instances of different owners that point to the same product accumulate into one
                // entry.
                if (!requirements.TryGetValue(productInstance.Product, out var requirement))
                {
                    requirement = new InstancedProductRequirements(productInstance.Product);
                    requirements.Add(productInstance.Product, requirement);
                }

                requirement.AddFieldsOf(productInstance);

                // Role fields are added once per instance; the hash set keeps each field only
                // once.
                foreach (var roleField in roleFields)
                {
                    requirement.Fields.Add(roleField);
                }

                // A matched instance contributes the product id of its repository instance's
                // product. Any unmatched instance flags the whole requirement as needing an
                // instanced product.
                if (matchedInstances.Matched.TryGetValue(productInstance, out var repositoryProductInstance))
                {
                    requirement.MatchedInstanceProducts.Add(repositoryProductInstance.Product.ProductId);
                }
                else
                {
                    requirement.HasNewInstances = true;
                }
            }
        }
    }

    [SideEffects]
    private IProduct GetInstancedProduct(RepositoryWriteAccess access, IReadOnlyExchangeProduct product, IProduct publishedProduct)
    {
        // Non-linear products host their instances directly, so the published product is returned
        // unchanged.
        if (product is not IReadOnlyExchangeLinearProduct)
        {
            return publishedProduct;
        }

        // Linear products get a repeater product from the factory, found or created for the
        // published product; whether it was created is discarded.
        return _repeaterFactory.FindOrCreateRepeater(access, publishedProduct, out _);
    }

    [SideEffects]
    private static void PrepareForInstanceValues(RepositoryWriteAccess access, IProduct product, IReadOnlyCollection<FamilyFieldId> fields, ReadOnlyDictionary<FamilyFacadeId, IFamilyDescription> publishedFamilyDescriptions, OperationDiagnosticLog operationDiagnosticLog)
    {
        // Families are added first, one per distinct facade of the required fields, before the
        // property lookups below run.
        ProductFamilies.AddMissing(access, product, fields.Select(field => field.FacadeId).Distinct(), publishedFamilyDescriptions, operationDiagnosticLog);

        foreach (var field in fields)
        {
            var propertyInstance = PropertyLookup.Find(product, field);

            // A missing property is reported as an error but does not stop the loop; the null
            // check in the next condition skips it.
            if (propertyInstance is null)
            {
                operationDiagnosticLog.Report(Resources.Diagnostics.ProductPropertyNotFound(field), OutputLevel.Error);
            }

            // Only properties that allow unlocking and are currently locked get unlocked;
            // properties that are already unlocked are left alone.
            if (propertyInstance?.IsUnlockEditable == true && propertyInstance.IsUnlocked == false)
            {
                propertyInstance.SetUnlock(true);
            }
        }
    }

    /// <summary>
    /// Accumulator for one target product, filled by AddRequirements and read by Publish.
    /// </summary>
    private sealed class InstancedProductRequirements
    {
        public InstancedProductRequirements(IReadOnlyExchangeProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product);

            Product = product;
        }

        public IReadOnlyExchangeProduct Product { get; }

        public HashSet<FamilyFieldId> Fields { get; } = [];

        public HashSet<ModelId> MatchedInstanceProducts { get; } = [];

        public bool HasNewInstances { get; set; }

        [SideEffects]
        public void AddFieldsOf(IReadOnlyExchangeProductInstance productInstance)
        {
            Guard.ThrowIf.Argument.IsNull(productInstance);

            // Both key properties and ordinary properties become required fields, converted from
            // property descriptions to family field ids.
            foreach (var propertyDescription in productInstance.KeyProperties.Values.Keys.Concat(productInstance.Properties.Values.Keys))
            {
                Fields.Add(propertyDescription.ToFamilyFieldId());
            }
        }
    }
}
