using Eldeza.Collaboration.Core.Operations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities;


internal static class OperationExtensions
{
    /// <summary>
    /// Determines whether the specified operation modifies the expected reference collection
    /// of an owner of type <typeparamref name="TOwner"/> with a reference of type <typeparamref name="TReference"/>.
    /// </summary>
    public static bool IsExpectedCollectionOperation<TOwner, TReference>(this CollectionElementOperation referenceCollectionOperation, DataReferenceCollectionFieldId expectedReferenceCollectionId, IRepositoryReadAccess readAccess)
        where TOwner : class, IRepositoryObject
        where TReference : class, IRepositoryObject
    {
        Guard.ThrowIf.Argument.IsNull(referenceCollectionOperation);
        Guard.ThrowIf.Argument.IsNull(expectedReferenceCollectionId);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // The cheap field-id comparison runs first, so the repository is queried only for
        // operations on the expected collection.
        if (!expectedReferenceCollectionId.Equals(referenceCollectionOperation.CollectionFieldId))
            return false;

        // Both owner and referenced object must match the expected types; either mismatch returns
        // false.
        return readAccess.IsInstanceOf<TOwner>(referenceCollectionOperation.CollectionOwnerId) && readAccess.IsInstanceOf<TReference>(referenceCollectionOperation.ReferencedId);
    }

    /// <summary>
    /// Determines whether the specified operation is availability modification of product family in the product.
    /// </summary>
    public static bool IsProductAvailabilityModification(this CollectionElementOperation operation, IRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(operation);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // Products.Families holds both predefined and user-defined families; only predefined ones
        // are considered here.
        if (!operation.IsExpectedCollectionOperation<IProduct, IPredefinedFamily>(ProductDataFieldIds.Families, readAccess))
            return false;

        // The referenced id is reinterpreted as a family id; this is valid only because the check
        // above proved it is a predefined family.
        var referencedFamilyId = new FamilyId(operation.ReferencedId);

        // Only the predefined family whose type is IDeprecatedObject counts as product
        // availability; other predefined families return false.
        return readAccess.GetPredefinedFamily(referencedFamilyId).FamilyDescription.FamilyType == typeof(IDeprecatedObject);
    }

    /// <summary>
    /// Determines whether the specified operation is availability modification of product instance family in the product instance.
    /// </summary>
    public static bool IsProductInstanceAvailabilityModification(this CollectionElementOperation operation, IRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(operation);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        return operation.IsExpectedCollectionOperation<IProduct, IProductInstance>(ProductDataFieldIds.ProductInstances, readAccess);
    }

    /// <summary>
    /// Determines whether the specified operation is availability modification of user-defined family in the product.
    /// </summary>
    public static bool IsProductFamilyAvailabilityModification(this CollectionElementOperation operation, IRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(operation);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // Shares the Families field with IsProductAvailabilityModification and tells the two apart
        // only by the referenced type being IFamily.
        return operation.IsExpectedCollectionOperation<IProduct, IFamily>(ProductDataFieldIds.Families, readAccess);
    }

    /// <summary>
    /// Determines whether the specified operation is availability modification of user-defined family in the product view.
    /// </summary>
    public static bool IsViewFamilyAvailabilityModification(this CollectionElementOperation operation, IRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(operation);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        return operation.IsExpectedCollectionOperation<IProductView, IFamily>(ProductViewDataFieldIds.Families, readAccess);
    }

    /// <summary>
    /// Determines whether the specified operation is availability modification of product view family in the product.
    /// </summary>
    public static bool IsProductViewAvailabilityModification(this CollectionElementOperation operation, IRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(operation);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        return operation.IsExpectedCollectionOperation<IProduct, IProductView>(ProductDataFieldIds.Views, readAccess);
    }
}
