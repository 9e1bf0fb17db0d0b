/*
 * Base for providers that handle one family facade type T. It validates the inputs, converts the
 * family to T with As<T>(), and delegates to the subclass's typed overload.
 */
using System;

using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.Moving.DependencyProviders
{
    internal abstract class SpecificMovedFamilyDependencyProviderBase<T> : ISpecificMovedFamilyDependencyProvider
        where T : class, IPredefinedFamilyFacade
    {
        /// <summary>
        /// Always exactly typeof(T); the logging wrappers pass this value through unchanged.
        /// </summary>
        public Type FamilyType => typeof(T);

        public MovedObjectWithDependencies GetMovedFamilyDependencies(IReadOnlyPredefinedFamily family, ConstantList<ProductInstanceOrFamilyId> movedObjects, IRepositoryReadAccess connection)
        {
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
            Guard.ThrowIf.Argument.IsStructNotInitialized(movedObjects.IsValid, nameof(movedObjects));
            Guard.ThrowIf.Argument.IsNull(family, nameof(family));

            // The connection, the list and the family have all been checked before the conversion
            // is attempted.
            return GetMovedFamilyDependencies(family.As<T>(), movedObjects, connection);
        }

        /// <summary>
        /// Subclasses receive the facade already converted, with the inputs already validated by
        /// the public overload.
        /// </summary>
        protected abstract MovedObjectWithDependencies GetMovedFamilyDependencies(T facade, ConstantList<ProductInstanceOrFamilyId> movedObjects, IRepositoryReadAccess connection);
    }
}
