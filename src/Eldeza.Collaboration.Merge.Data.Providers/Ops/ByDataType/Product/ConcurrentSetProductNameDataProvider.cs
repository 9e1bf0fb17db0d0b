/*
 * Provides merge data for value operations on the product name field. All lookup behaviour comes
 * from the shared product value-field base class, which receives ProductDataFieldIds.ProductName
 * as its field.
 */
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentSetProductNameDataProvider : ConcurrentDataProviderForOperationOnProductSpecificValueField
{
    public ConcurrentSetProductNameDataProvider(IConcurrentProductDataProvider productDataProvider, IConcurrentTypeDefinitionSchema typeDefinitionSchema) : base(
        productDataProvider, typeDefinitionSchema, ProductDataFieldIds.ProductName)
    {
        // These null checks run only after the base constructor call, because a constructor
        // initializer executes before the body.
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
        Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));
    }
}
