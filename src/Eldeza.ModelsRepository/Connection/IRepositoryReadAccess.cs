/*
 * Read-only view of the repository. It lists products and family descriptions, and finds products,
 * custom families, families, product instances, views and compositions by id. It also gives type
 * definitions, undo and redo state, family ownership and facade ids. It hands out the read access
 * used for cloning and checks whether an object is available or of a given type. Try methods may
 * leave their out value null when they return false.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository.Connection;

public interface IRepositoryReadAccess
{
    /// <summary>
    /// Products are returned as IReadOnlyProduct, while IRepositoryAccess returns writable
    /// IProduct.
    /// </summary>
    IReadOnlyList<IReadOnlyProduct> GetProducts(ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
    IEnumerable<IFamilyDescription> FamilyDescriptions { get; }
    IEnumerable<IReadOnlyCustomFamilyDescription> CustomFamilyDescriptions { get; }
    /// <summary>
    /// InterruptionRequired is declared here directly, not inherited from
    /// IRepositoryAccessInterruptionState.
    /// </summary>
    bool InterruptionRequired { get; }
    bool TryGetRepositoryPropertyDescription(InstanceId descriptionId,
        [MaybeNullWhen(false)] out IReadOnlyRepositoryPropertyDescription repositoryPropertyDescription);
    bool TryGetProduct(ModelId modelId, [MaybeNullWhen(false)] out IReadOnlyProduct product,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
    bool TryGetProduct(ProductId productId, [MaybeNullWhen(false)] out IReadOnlyProduct product,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
    /// <summary>
    /// The custom family description is looked up by model id here, whereas IRepositoryAccess uses
    /// an instance id.
    /// </summary>
    bool TryGetCustomFamilyDescription(ModelId modelId,
        [MaybeNullWhen(false)] out IReadOnlyCustomFamilyDescription customFamilyDescription);
    bool TryGetProductInstance(ProductInstanceId productInstanceId,
        [MaybeNullWhen(false)] out IReadOnlyProductInstance productInstance);
    bool TryGetProductView(ViewId viewId, [MaybeNullWhen(false)] out IReadOnlyProductView productView);
    /// <summary>
    /// The generic overload returns the view already typed as T, which must be an
    /// IReadOnlyProductView class.
    /// </summary>
    bool TryGetProductView<T>(ViewId viewId,
        [MaybeNullWhen(false)] out T productView) where T : class, IReadOnlyProductView;
    bool TryGetCustomFamily(FamilyId familyId,
        [MaybeNullWhen(false)] out IReadOnlyCustomFamily customFamily);
    bool TryGetFamily(FamilyId familyId,
        [MaybeNullWhen(false)] out IReadOnlyFamily family);
    bool TryGetPredefinedFamily(FamilyId familyId,
        [MaybeNullWhen(false)] out IReadOnlyPredefinedFamily predefinedFamily);
    bool TryGetProductInstanceComposition(InstanceId instanceId, 
        [MaybeNullWhen(false)] out IReadOnlyProductInstanceComposition productInstanceComposition,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
    bool TryGetFamilyComposition(InstanceId instanceId, 
        [MaybeNullWhen(false)] out IReadOnlyFamilyComposition familyComposition,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
    /// <summary>
    /// Returns the read-only cloning access, the read counterpart of
    /// IRepositoryAccess.GetCloningRepositoryAccess.
    /// </summary>
    ICloningRepositoryReadAccess GetCloningRepositoryReadAccess();
    bool IsAvailableObject(InstanceId objectId);
    /// <summary>
    /// A type definition is looked up by CLR type, or all definitions are returned as a
    /// ConstantList.
    /// </summary>
    ITypeDefinition GetTypeDefinition(Type type);
    ConstantList<ITypeDefinition> GetTypeDefinitions();
    /// <summary>
    /// Undo and redo state: whether each step is possible and how deep each stack is.
    /// </summary>
    bool CanUndo { get; }
    bool CanRedo { get; }
    int UndoStackCount { get; }
    int RedoStackCount { get; }
    bool TryGetFamilyOwnerKind(FamilyId familyId, out FamilyOwnerKind familyOwnerKind);
    /// <summary>
    /// The owner comes as OneOfReadOnlyFamilyOwners, the read-only form of the owner type used by
    /// IRepositoryAccess.
    /// </summary>
    bool TryGetFamilyOwner(FamilyId familyId, out OneOfReadOnlyFamilyOwners familyOwner);
    FamilyFacadeId GetFamilyFacadeId(FamilyId familyId);
    bool IsInstanceOf<T>(RepositoryObjectId id) 
        where T: class, IRepositoryObject;
}
