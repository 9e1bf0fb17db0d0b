using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ObjectWithEveryFamily;

internal sealed partial class ConcurrentObjectsWithEveryFamilyCreator
{
    /// <summary>
    /// Pairs a reference property's value with the cached snapshot of the object it names: the
    /// product's, the instance's, or, for a family of an instance, its bottom instance's. A value
    /// that names no object (unset) is kept as it is.
    /// </summary>
    private object? GetValueWithReferenceObject(object? value, ReferencedObjectType referencedObjectType)
    {
        ThrowIf.Field.IsNull(_instanceWithEveryFamilyCache);
        ThrowIf.Field.IsNull(_productWithEveryFamilyCache);
        InstanceId? referenceId = value switch
        {
            InstanceId id => id,
            RepositoryObjectId id => new InstanceId(id),
            ProductId id => id.AsUntyped(),
            ProductInstanceId id => id.AsUntyped(),
            FamilyId id => id.AsUntyped(),
            _ => null
        };
        if (referenceId is not { } objectId || objectId.IsEmpty())
        {
            return value;
        }

        IDataCacheEntry<IObjectWithEveryFamily> entry = referencedObjectType switch
        {
            ReferencedObjectType.Product => _productWithEveryFamilyCache.GetOrAddDataCacheEntry(new ProductId(objectId).AsUntyped()),
            ReferencedObjectType.FamilyInstanceOfProductInstance =>
                _instanceWithEveryFamilyCache.GetOrAddDataCacheEntry(new FamilyId(objectId).GetBottomInstanceId().AsUntyped()),
            _ => _instanceWithEveryFamilyCache.GetOrAddDataCacheEntry(objectId)
        };
        return new ValueWithReferenceObject(value, new CachedReferenceObjectWithEveryFamily(entry));
    }
}
