/*
 * Turns a raw reference property value into a pair of field id and referenced object. The kind of
 * object the property refers to decides how the id is resolved.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;

internal abstract partial class RemotePropertyValuesProviderBase
{
    /// <summary>
    /// Pairs the value with the object the reference property points at (read through the
    /// connection adapter); the reference is null when that object cannot be loaded.
    /// </summary>
    protected ValueWithReferenceObject GetValueWithReferenceObject(object? referenceValue,
                                                                  InstanceFieldId instanceFieldId,
                                                                  ReferencedObjectType referencedObjectType)
    {
        // Any value that is not an InstanceId gives a pair with no object, and so does null.
        if (referenceValue is not InstanceId referenceInstanceId)
            return new ValueWithReferenceObject(instanceFieldId, null!);

        switch (referencedObjectType)
        {
            case ReferencedObjectType.Product:
                // The same id is read as a ProductId. A product found through the adapter is
                // wrapped as a reference object with every family.
                var product = _connectionAdapter.TryGetProduct(new ProductId(referenceInstanceId), out var readOnlyProduct)
                    ? new ReferenceObjectWithEveryFamily(CreateReferenceProductWithEveryFamily(_connectionAdapter, readOnlyProduct))
                    : null;
                return new ValueWithReferenceObject(instanceFieldId, product!);
            // Here the id names a family instance. Its bottom instance id is resolved as a product
            // instance.
            case ReferencedObjectType.FamilyInstanceOfProductInstance:
                return GetValueWithReferenceProductInstance(instanceFieldId,
                                                            new FamilyId(referenceInstanceId).GetBottomInstanceId().AsUntyped());
            default:
                // Every other kind takes the id itself as the product instance to resolve.
                return GetValueWithReferenceProductInstance(instanceFieldId, referenceInstanceId);
        }
    }
}
