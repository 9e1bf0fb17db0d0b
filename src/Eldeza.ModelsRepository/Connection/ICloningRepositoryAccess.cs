/*
 * Write-side access used while cloning. It creates root objects, with or without a read-only
 * sample root object, and looks up writable objects and root objects by instance id or model id.
 * ReadAccess gives the read side, and ConnectionToken gives the connection's project location.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository.Connection;

public interface ICloningRepositoryAccess
{
    IRepositoryConnectionToken ConnectionToken { get; }
    IRepositoryReadAccess ReadAccess { get; }
    T NewRootObject<T>()
        where T : class, IRepositoryRootObject;
    /// <summary>
    /// This overload also takes a read-only sample root object along with the requested root type.
    /// </summary>
    T NewRootObject<T>(IReadOnlyRepositoryRootObject sampleRootObject)
        where T : class, IRepositoryRootObject;
    /// <summary>
    /// Try lookups use ObjectAccessStrategy.Available unless another strategy is passed, and may
    /// leave the out value null when they return false.
    /// </summary>
    bool TryGetObject<T>(InstanceId id, [MaybeNullWhen(false)] out T @object,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        where T : class, IReadWriteRepositoryObject;
    bool TryGetObject(InstanceId id, [MaybeNullWhen(false)] out IReadWriteRepositoryObject @object,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available);
    bool TryGetRootObject<T>(ModelId modelId, [MaybeNullWhen(false)] out T rootObject,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        where T : class, IRepositoryRootObject;
    IEnumerable<TRootObject> GetRootObjects<TRootObject>(
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        where TRootObject : class, IRepositoryRootObject;
    /// <summary>
    /// GetObjects and GetObject take no ObjectAccessStrategy, unlike the Try lookups and
    /// GetRootObjects.
    /// </summary>
    IEnumerable<T> GetObjects<T>(ModelId modelId) where T : class, IRepositoryObject;
    T GetObject<T>(InstanceId id) where T : class, IRepositoryObject;
}
