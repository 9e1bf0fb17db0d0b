/*
 * Low-level data access for a repository connection. It opens read and write access to the data
 * provider and to the transient model, carries the family facade and type definition schemas, and
 * creates, fetches and evaluates repository objects and property values. The interface is itself a
 * connection token and a family facade provider, and it also exposes a ConnectionToken property.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository.Connection;
  
public interface IRepositoryConnectionDataAccess : IRepositoryConnectionToken, IRepositoryFamilyFacadeProvider
{
    IRepositoryConnectionToken ConnectionToken { get; }
    /// <summary>
    /// Read and write access are obtained through method calls, separately for the data provider
    /// and for the transient model.
    /// </summary>
    IDataProviderReadAccess ReadAccess();
    ITransientModelReadAccess TransientReadAccess();
    IDataProviderWriteAccess WriteAccess();
    ITransientModelWriteAccess TransientWriteAccess();
    IConcurrentFamilyFacadeSchema FamilyFacadeSchema { get; }
    IConcurrentTypeDefinitionSchema TypeDefinitionSchema { get; }

    /// <summary>
    /// Family ownership lookups by family id, matching those on IRepositoryAccess.
    /// </summary>
    bool TryGetFamilyOwnerKind(FamilyId familyId, out FamilyOwnerKind familyOwnerKind);
    bool TryGetFamilyOwner(FamilyId familyId, out OneOfFamilyOwners familyOwner);
    bool TryGetRootObject<T>(ModelId modelId, [MaybeNullWhen(false)] out T product)
        where T : class, IRepositoryRootObject;
    T GetRootObject<T>(ModelId modelId) where T : class, IRepositoryRootObject;
    IEnumerable<TRoot> GetRootObjects<TRoot>() where TRoot : class, IRepositoryRootObject;
    T GetObject<T>(InstanceId id) where T : class, IRepositoryObject;
    /// <summary>
    /// Here the out parameter is declared as T?, so it is nullable by type.
    /// </summary>
    bool TryGetObject<T>(InstanceId id, [MaybeNullWhen(false)] out T? @object) where T : class, IRepositoryObject;
    IEnumerable<T> GetObjects<T>(ModelId modelId) where T : class, IRepositoryObject;
    T NewObject<T>(ModelId modelId) where T : class, IRepositoryObject;
    /// <summary>
    /// This overload takes an existing read-only object to clone from, placed in the given model.
    /// </summary>
    T NewObject<T>(ModelId modelId, IReadOnlyRepositoryObject cloneFrom) where T : class, IRepositoryObject;
    /// <summary>
    /// The WithTargetId variants take a RepositoryObjectId instead of a model id.
    /// </summary>
    T NewObjectWithTargetId<T>(RepositoryObjectId targetId) where T : class, IRepositoryObject;
    T NewRootObject<T>() where T : class, IRepositoryRootObject;
    T NewRootObjectWithTargetId<T>(RepositoryObjectId targetId) where T : class, IRepositoryRootObject;
    T NewRootObject<T>(IReadOnlyRepositoryRootObject sampleRootObject)
        where T : class, IRepositoryRootObject;

    /// <summary>
    /// The property instance and its evaluated value are both looked up by family id plus a
    /// property description.
    /// </summary>
    IPropertyInstance GetPropertyInstance(FamilyId familyId, IPropertyDescription propertyDescription);
    T EvaluatePropertyValue<T>(FamilyId familyId, IPropertyDescription propertyDescription);
    IDataDescriptor GetObjectDataDescription(RepositoryObjectId id);

    FamilyFacadeId GetFacadeId(FamilyId familyId);
    /// <summary>
    /// Tests whether the object with the given id is of repository object type T.
    /// </summary>
    bool IsInstanceOf<T>(RepositoryObjectId id) 
        where T : class, IRepositoryObject;
}
