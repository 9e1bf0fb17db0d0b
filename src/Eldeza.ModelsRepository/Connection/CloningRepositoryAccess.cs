/*
 * Acts as a cloning access over a connection's data access and a separate read access. Object
 * creation and lookups are forwarded to the connection data access, and ReadAccess returns the
 * read access given at construction. Root-object lookups that take an ObjectAccessStrategy filter
 * results by deprecation state through IsObjectAccessible. GetObjects and GetObject forward
 * without any filtering.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Connection
{
    internal sealed class CloningRepositoryAccess : ICloningRepositoryAccess
    {
        private readonly IRepositoryConnectionDataAccess _connectionDataAccess;

        public CloningRepositoryAccess(IRepositoryConnectionDataAccess connectionDataAccess, IRepositoryReadAccess repositoryReadAccess)
        {
            ThrowIf.Argument.IsNull(repositoryReadAccess, nameof(repositoryReadAccess));
            ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));

            _connectionDataAccess = connectionDataAccess;
            ReadAccess = repositoryReadAccess;
        }

        public IRepositoryConnectionToken ConnectionToken => _connectionDataAccess.ConnectionToken;

        public IRepositoryReadAccess ReadAccess { get; }

        public T NewRootObject<T>() where T : class, IRepositoryRootObject
            => _connectionDataAccess.NewRootObject<T>();

        /// <summary>
        /// Unlike the parameterless overload, a null sample is rejected here before the connection
        /// data access is reached.
        /// </summary>
        public T NewRootObject<T>(IReadOnlyRepositoryRootObject sampleRootObject) where T : class, IRepositoryRootObject
        {
            ThrowIf.Argument.IsNull(sampleRootObject, nameof(sampleRootObject));

            return _connectionDataAccess.NewRootObject<T>(sampleRootObject);
        }

        public bool TryGetObject<T>(InstanceId id, [NotNullWhen(true)] out T? @object, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available) where T : class, IReadWriteRepositoryObject
            => _connectionDataAccess.TryGetObject(id, out @object, objectAccessStrategy);

        public bool TryGetObject(InstanceId id, [NotNullWhen(true)] out IReadWriteRepositoryObject? @object, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            => _connectionDataAccess.TryGetObject(id, out @object, objectAccessStrategy);

        /// <summary>
        /// The &amp;&amp; short-circuits, so a failed lookup returns false without the access
        /// check. When the root object exists but does not match the strategy, the result is still
        /// false, but rootObject keeps the found object rather than null.
        /// </summary>
        public bool TryGetRootObject<T>(ModelId modelId, [NotNullWhen(true)] out T? rootObject, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available) where T : class, IRepositoryRootObject
            => _connectionDataAccess.TryGetRootObject(modelId, out rootObject) &&
               rootObject.IsObjectAccessible(objectAccessStrategy);

        /// <summary>
        /// This is a lazy iterator, so nothing is read until enumeration, and each enumeration
        /// queries the connection data access again. With the default Available strategy,
        /// deprecated root objects are skipped, while Any yields every root object.
        /// </summary>
        public IEnumerable<TRootObject> GetRootObjects<TRootObject>(ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            where TRootObject : class, IRepositoryRootObject
        {
            foreach (var rootObject in _connectionDataAccess.GetRootObjects<TRootObject>())
            {
                if (rootObject.IsObjectAccessible(objectAccessStrategy))
                {
                    yield return rootObject;
                }
            }
        }

        public IEnumerable<T> GetObjects<T>(ModelId modelId) where T : class, IRepositoryObject
            => _connectionDataAccess.GetObjects<T>(modelId);

        public T GetObject<T>(InstanceId id) where T : class, IRepositoryObject
            => _connectionDataAccess.GetObject<T>(id);
    }
}
