/*
 * Declares the data layout of a product: four value fields for name, code, manufacturer and an
 * exclusive flag, and three reference collections for product instances, families and views. Each
 * field is registered with the base RepositoryObjectData, so all of them appear through
 * IDataFields.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.ModelsRepository.Objects.Implementation.Products;

public sealed class ProductData : RepositoryObjectData
{
    public ProductData()
    {
        // The value fields are only registered. Their returned descriptors are not kept, so they
        // are reached through their ProductDataFieldIds entries rather than through properties
        // here.
        NewValueField<string>(ProductDataFieldIds.ProductName);
        NewValueField<string>(ProductDataFieldIds.ProductCode);
        NewValueField<string>(ProductDataFieldIds.Manufacturer);
        NewValueField<bool>(ProductDataFieldIds.ExclusiveProduct);

        // Each id may be registered once per kind, because the base adds to a Dictionary and a
        // repeated id throws ArgumentException.
        ProductInstances = NewReferenceCollectionField<IProductInstance, IReadOnlyProductInstance, IConcurrentDataPropertyReferenceCloner<IReadOnlyProductInstance>>(
            ProductDataFieldIds.ProductInstances);

        Families = NewReferenceCollectionField<IFamily, IReadOnlyFamily, IConcurrentDataPropertyReferenceCloner<IReadOnlyFamily>>(
            ProductDataFieldIds.Families);

        // The ModelViews property is registered under the Views id, with a cloner type bound to
        // IReadOnlyProductView.
        ModelViews = NewReferenceCollectionField<IProductView, IReadOnlyProductView, IConcurrentDataPropertyReferenceCloner<IReadOnlyProductView>>(
            ProductDataFieldIds.Views);
    }

    public DataReferenceCollectionField<IProductInstance, IReadOnlyProductInstance> ProductInstances { get; }

    public DataReferenceCollectionField<IFamily, IReadOnlyFamily> Families { get; }

    public DataReferenceCollectionField<IProductView, IReadOnlyProductView> ModelViews { get; }
}
