/*
 * Adds an ObjectAccessStrategy filter to object lookup on a connection's data access.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Connection
{
    public static class RepositoryConnectionDataAccessExtensions
    {
        #region IRepositoryWriteConnection

        public static bool TryGetObject<T>(this IRepositoryConnectionDataAccess connectionDataAccess,
            InstanceId id,
            [NotNullWhen(true)] out T? @object, ObjectAccessStrategy objectAccessStrategy)
            where T : class, IRepositoryObject
        {
            ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));

            if (!connectionDataAccess.TryGetObject(id, out @object))
            {
                return false;
            }

            // When the object is found but fails the strategy, false is returned while @object
            // still holds the found object, so callers must not read it on false.
            return @object.IsObjectAccessible(objectAccessStrategy);
        }

        #endregion
    }
}
