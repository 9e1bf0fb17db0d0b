/*
 * Supplies the data for adding or removing a family reference in a product's Families collection
 * field. Both GetData overloads check their arguments and then call one shared helper. The helper
 * loads the family data for the referenced id and the product data for the model that owns the
 * collection. Each overload wraps both results, together with the operation, in its matching data
 * object.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product;

/// <summary>
/// The container attribute ties instances to the lifetime scope that matches the merge session tag.
/// </summary>
[Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(Eldeza.Core.Container.LifetimeScopes.IMergeSessionLifetimeTag))]
internal sealed class ConcurrentProductFamiliesCollectionOperationDataProvider :
    IConcurrentDataProviderForOperationOnProductSpecificReferenceCollectionField
{
    private readonly IConcurrentFamilyDataProvider _familyDataProvider;
    private readonly IConcurrentProductDataProvider _productDataProvider;

    public ConcurrentProductFamiliesCollectionOperationDataProvider(
        IConcurrentFamilyDataProvider familyDataProvider,
        IConcurrentProductDataProvider productDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));
        Guard.ThrowIf.Argument.IsNull(familyDataProvider, nameof(familyDataProvider));

        _familyDataProvider = familyDataProvider;
        _productDataProvider = productDataProvider;
    }

    /// <inheritdoc />
    public ModelsRepository.DataProvider.DataReferenceCollectionFieldId FieldId =>
        ModelsRepository.Products.ProductDataFieldIds.Families;

    /// <inheritdoc />
    public AddReferenceIdToCollectionOperationData GetData(AddReferenceIdToCollectionOperation operation,
        ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

        // The tuple is unpacked in (product, family) order, which is the order the data object's
        // constructor takes them.
        var (productData, familyData) = GetProductAndFamilyData(operation, readAccess);

        return new AddReferenceIdToCollectionOperationData(operation, productData, familyData);
    }

    /// <inheritdoc />
    public RemoveReferenceIdFromCollectionOperationData GetData(
        RemoveReferenceIdFromCollectionOperation operation,
        ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

        var (productData, familyData) = GetProductAndFamilyData(operation, readAccess);

        return new RemoveReferenceIdFromCollectionOperationData(operation, productData, familyData);
    }

    /// <summary>
    /// Takes the shared CollectionElementOperation base, so the add and remove overloads use the
    /// same two lookups.
    /// </summary>
    private (IProductData, IFamilyData) GetProductAndFamilyData(CollectionElementOperation operation,
        ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess)
    {
        var referencedId = operation.ReferencedId;

        // The family is the referenced element being added or removed, not the collection owner.
        var familyData = _familyDataProvider.GetData(referencedId,
            readAccess.RepositoryAccess);

        // The product comes from the model of the collection owner, read through the same
        // repository access as the family.
        var productData = _productDataProvider.GetData(operation.CollectionOwnerId.ModelId,
            readAccess.RepositoryAccess);

        // The family is read first but returned second; if either lookup throws, no data object is
        // built.
        return (productData, familyData);
    }
}
