/*
 * Filters repository objects by deprecation state according to an ObjectAccessStrategy. Available
 * keeps non-deprecated objects, Deprecated keeps deprecated ones, Any keeps all, and an undefined
 * value throws ArgumentOutOfRangeException. Objects that do not implement IDeprecatable count as
 * not deprecated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Eldeza.ModelsRepository.Objects;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Connection
{
    public static class DeprecatableExtensions
    {
        /// <summary>
        /// The switch runs eagerly, so an undefined strategy throws at the call. The Where filter
        /// is deferred and reads Deprecated only when the result is enumerated.
        /// </summary>
        public static IEnumerable<T> WithObjectAccess<T>(this IEnumerable<T> enumerable, ObjectAccessStrategy objectAccessStrategy)
            where T : class, IDeprecatable
        {
            ThrowIf.Argument.IsNull(enumerable, nameof(enumerable));

            switch (objectAccessStrategy)
            {
                case ObjectAccessStrategy.Available:
                    enumerable = enumerable.Where(p => !p.Deprecated);
                    break;
                case ObjectAccessStrategy.Deprecated:
                    enumerable = enumerable.Where(p => p.Deprecated);
                    break;
                case ObjectAccessStrategy.Any:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(objectAccessStrategy), objectAccessStrategy, null);
            }

            return enumerable;
        }

        public static bool IsObjectAccessible(this IDeprecatable deprecatable, ObjectAccessStrategy objectAccessStrategy)
        {
            ThrowIf.Argument.IsNull(deprecatable, nameof(deprecatable));

            bool result = objectAccessStrategy switch
            {
                ObjectAccessStrategy.Available => !deprecatable.Deprecated,
                ObjectAccessStrategy.Deprecated => deprecatable.Deprecated,
                ObjectAccessStrategy.Any => true,
                _ => throw new ArgumentOutOfRangeException(nameof(objectAccessStrategy), objectAccessStrategy, null)
            };

            return result;
        }

        /// <summary>
        /// For an object without IDeprecatable, Available and Any give true and Deprecated gives
        /// false. A null object also takes this branch, because the type test fails.
        /// </summary>
        public static bool IsObjectAccessible(this IRepositoryObject @object, ObjectAccessStrategy objectAccessStrategy)
        {
            if (@object is not IDeprecatable d)
            {
                return objectAccessStrategy != ObjectAccessStrategy.Deprecated;
            }

            return d.IsObjectAccessible(objectAccessStrategy);
        }

        /// <summary>
        /// Unlike IsObjectAccessible on IRepositoryObject, a null object is rejected here instead
        /// of taking the non-deprecatable path.
        /// </summary>
        public static bool IsDeprecated(this IRepositoryObject @object)
        {
            ThrowIf.Argument.IsNull(@object, nameof(@object));

            return @object is IDeprecatable deprecatable && deprecatable.Deprecated;
        }
    }
}
