/*
 * Read-only access used while cloning. It enumerates root objects, either all of them or only
 * those of one type, and fetches objects and root objects by instance id or model id, all typed as
 * read-only repository interfaces.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository.Connection;

public interface ICloningRepositoryReadAccess
{
    IEnumerable<IReadOnlyRepositoryRootObject> GetRootObjects(
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
    /// <summary>
    /// The generic overload narrows enumeration to root objects of type T; both overloads default
    /// to ObjectAccessStrategy.Available.
    /// </summary>
    IEnumerable<T> GetRootObjects<T>(
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        where T : class, IReadOnlyRepositoryRootObject;
    bool TryGetObject<T>(InstanceId id, [MaybeNullWhen(false)] out T @object,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        where T : class, IReadOnlyRepositoryObject;
    /// <summary>
    /// GetObjects, GetRootObject and GetObject return results directly and take no access strategy.
    /// </summary>
    IEnumerable<T> GetObjects<T>(ModelId modelId) where T : class, IReadOnlyRepositoryObject;
    T GetRootObject<T>(ModelId modelId) where T : class, IReadOnlyRepositoryRootObject;
    T GetObject<T>(InstanceId id) where T : class, IReadOnlyRepositoryObject;
}
