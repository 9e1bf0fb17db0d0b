/*
 * Serves repository reads over the one IRepositoryConnectionDataAccess given at construction.
 * GetRootObjects filters the connection's root objects lazily by the access strategy. The other
 * lookups pass straight through, and TryGetObject hands its strategy on to the connection.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Connection
{
    /// <summary>
    /// Read side of <see cref="CloningRepositoryAccess"/>: routes calls to the connection data access.
    /// Only the root-object and object lookups apply the access strategy.
    /// </summary>
    internal sealed class CloningRepositoryReadAccess : ICloningRepositoryReadAccess
    {
        private readonly IRepositoryConnectionDataAccess _connectionDataAccess;

        public CloningRepositoryReadAccess(IRepositoryConnectionDataAccess connectionDataAccess)
        {
            ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));

            _connectionDataAccess = connectionDataAccess;
        }

        /// <summary>
        /// The non-generic overload reuses the generic one with the widest root type, so both
        /// filter the same way.
        /// </summary>
        public IEnumerable<IReadOnlyRepositoryRootObject> GetRootObjects(ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            => GetRootObjects<IReadOnlyRepositoryRootObject>(objectAccessStrategy);

        public IEnumerable<T> GetRootObjects<T>(ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            where T : class, IReadOnlyRepositoryRootObject
        {
            // As an iterator, this reads nothing from the connection until enumeration starts, and
            // each new enumeration reads again. A root object that fails IsObjectAccessible for
            // the strategy is skipped, not reported.
            foreach (var rootObject in _connectionDataAccess.GetRootObjects<T>())
            {
                if (rootObject.IsObjectAccessible(objectAccessStrategy))
                {
                    yield return rootObject;
                }
            }
        }

        public bool TryGetObject<T>(InstanceId id, [MaybeNullWhen(false)] out T @object, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            where T : class, IReadOnlyRepositoryObject
            => _connectionDataAccess.TryGetObject(id, out @object, objectAccessStrategy);

        /// <summary>
        /// GetObjects, GetRootObject and GetObject take no strategy, so no accessibility check is
        /// made here.
        /// </summary>
        public IEnumerable<T> GetObjects<T>(ModelId modelId) where T : class, IReadOnlyRepositoryObject
            => _connectionDataAccess.GetObjects<T>(modelId);

        public T GetRootObject<T>(ModelId modelId) where T : class, IReadOnlyRepositoryRootObject
            => _connectionDataAccess.GetRootObject<T>(modelId);

        public T GetObject<T>(InstanceId id) where T : class, IReadOnlyRepositoryObject
            => _connectionDataAccess.GetObject<T>(id);
    }
}
