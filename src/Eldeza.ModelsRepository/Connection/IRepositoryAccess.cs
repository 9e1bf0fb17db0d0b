/*
 * Main read-write access to the repository. It creates products and custom family descriptions,
 * and finds products, views, product instances, compositions, families and property descriptions
 * by their ids. Rollback, cleanup and the interruption flag come from its base interfaces.
 * ReadAccess gives a read-only view, and GetCloningRepositoryAccess hands out the access used for
 * cloning. Try methods return false and may then leave the out value null; Get methods return the
 * object directly.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.ModelsRepository.Connection;

public interface IRepositoryAccess : IRepositoryRollbackAccess, IRepositoryCleanupAccess, IRepositoryAccessInterruptionState
{
    IRepositoryReadAccess ReadAccess { get; }
    /// <summary>
    /// Gives the data type id recorded for an instance; on false, dataTypeId must not be used.
    /// </summary>
    bool TryGetDataTypeId(InstanceId instanceId, [MaybeNullWhen(false)] out DataTypeId dataTypeId);
    /// <summary>
    /// CustomOptionType defaults to FromUser when no type is passed.
    /// </summary>
    ICustomFamilyDescription NewCustomFamilyDescription(
        string familyName, CustomOptionType type = CustomOptionType.FromUser);
    IProduct NewProduct();
    /// <summary>
    /// Products are listed with the Available strategy unless another strategy is given.
    /// </summary>
    IReadOnlyList<IProduct> GetProducts(ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
    /// <summary>
    /// TryGetProduct is overloaded to look up either by model id or by product id.
    /// </summary>
    bool TryGetProduct(ModelId modelId, [MaybeNullWhen(false)] out IProduct product,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
    bool TryGetProduct(ProductId productId, [MaybeNullWhen(false)] out IProduct product,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
    /// <summary>
    /// The generic overload returns the view already typed as T, which must be an IProductView
    /// class.
    /// </summary>
    bool TryGetProductView<T>(ViewId viewId,
        [MaybeNullWhen(false)] out T view) where T : class, IProductView;
    bool TryGetProductView(ViewId viewId,
        [MaybeNullWhen(false)] out IProductView view);
    bool TryGetProductInstance(ProductInstanceId productInstanceId, [MaybeNullWhen(false)] out IProductInstance productInstance);
    bool TryGetProductInstanceComposition(InstanceId instanceId, 
        [MaybeNullWhen(false)] out IProductInstanceComposition productInstanceComposition,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
    /// <summary>
    /// Family compositions, like product instance compositions, are found by instance id and
    /// default to the Available strategy.
    /// </summary>
    bool TryGetFamilyComposition(InstanceId instanceId, 
        [MaybeNullWhen(false)] out IFamilyComposition familyComposition,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
    bool TryGetPredefinedFamily(FamilyId familyId,
        [MaybeNullWhen(false)] out IPredefinedFamily family);
    bool TryGetCustomFamily(FamilyId familyId,
        [MaybeNullWhen(false)] out Families.ICustomFamily family);

    /// <summary>
    /// These Get counterparts of the Try lookups return the object directly instead of a bool.
    /// </summary>
    IProductInstance GetProductInstance(ProductInstanceId productInstanceId);
    IProduct GetProduct(ModelId modelId, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
    IProduct GetProduct(ProductId productId, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
    IPredefinedFamily GetPredefinedFamily(FamilyId familyId);
    IProductView GetProductView(ViewId viewId);

    /// <summary>
    /// Property descriptions and custom family descriptions are found by instance id, while
    /// families are found by family id.
    /// </summary>
    bool TryGetRepositoryPropertyDescription(InstanceId descriptionId,
        [MaybeNullWhen(false)] out IRepositoryPropertyDescription repositoryPropertyDescription);
    bool TryGetFamily(FamilyId familyId, [MaybeNullWhen(false)] out IFamily family);
    bool TryGetCustomFamilyDescription(InstanceId instanceId,
        [MaybeNullWhen(false)] out ICustomFamilyDescription customFamilyDescription);
    /// <summary>
    /// The family owner comes as its kind or as a OneOfFamilyOwners value, both looked up by family
    /// id.
    /// </summary>
    bool TryGetFamilyOwnerKind(FamilyId familyId, out FamilyOwnerKind familyOwnerKind);
    bool TryGetFamilyOwner(FamilyId familyId, out OneOfFamilyOwners familyOwner);
    

    /// <summary>
    /// Returns an ICloningRepositoryAccess, the access type that the deprecatable restorers take.
    /// </summary>
    ICloningRepositoryAccess GetCloningRepositoryAccess();
}
