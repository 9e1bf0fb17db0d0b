/*
 * Adds throwing counterparts to the Try-style lookups of IRepositoryReadAccess, plus a
 * cancellation check. Each Get method checks the access object, calls the matching Try method and
 * turns a miss into an InvalidOperationException whose message names the requested id. Callers
 * that expect the object to exist therefore get either a non-null result or an exception.
 * GetObject is the one method that goes through the cloning read access rather than the access
 * object itself, and the strategy is forwarded only where the Try method takes one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.ModelsRepository.Connection
{
    [PublicAPI]
    public static class RepositoryReadAccessExtensions
    {
        /// <summary>
        /// Polls the InterruptionRequired flag rather than a CancellationToken. A long-running
        /// reader can call this between steps so that an interruption surfaces as an
        /// OperationCanceledException, which carries no token.
        /// </summary>
        public static void ThrowIfCancellationRequested(this IRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            
            // The flag is checked once per call, and nothing is thrown when no interruption has
            // been requested.
            if (readAccess.InterruptionRequired)
                throw new OperationCanceledException();
        }
        
        
        #region GetObject

        [PublicAPI]
        public static T GetObject<T>(this IRepositoryReadAccess readAccess, InstanceId id, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            where T : class, IReadOnlyRepositoryObject
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            // Unlike the other getters, the lookup runs through the cloning read access obtained
            // from readAccess, with T as the requested type and the strategy passed along.
            if (!readAccess.GetCloningRepositoryReadAccess().TryGetObject(id, out T? result, objectAccessStrategy))
                Guard.ThrowHelper.ThrowInvalidOperationException($"Object with id: {id} was not found!");

            // This line is reached only when TryGetObject returned true, because the throw helper
            // ends the method on a miss, so result is non-null here.
            return result;
        }

        [PublicAPI]
        public static IReadOnlyProduct GetProduct(this IRepositoryReadAccess readAccess, ModelId modelId, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            // The strategy is forwarded unchanged, so which products count as found depends on it.
            // The default Available matches the default of the other strategy-taking lookups here.
            if (!readAccess.TryGetProduct(modelId, out var result, objectAccessStrategy))
                Guard.ThrowHelper.ThrowInvalidOperationException($"Product with modelId: {modelId} was not found!");

            return result;
        }

        [PublicAPI]
        public static IReadOnlyProductInstance GetProductInstance(this IRepositoryReadAccess readAccess, ProductInstanceId productInstanceId)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            if (!readAccess.TryGetProductInstance(productInstanceId, out var result))
                Guard.ThrowHelper.ThrowInvalidOperationException($"Product instance with productInstanceId: {productInstanceId} was not found!");

            return result;
        }

        [PublicAPI]
        public static IReadOnlyProductView GetProductView(this IRepositoryReadAccess readAccess, ViewId viewId)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            if (!readAccess.TryGetProductView(viewId, out var result))
                Guard.ThrowHelper.ThrowInvalidOperationException($"View with viewId: {viewId} was not found!");

            return result;
        }

        [PublicAPI]
        public static IReadOnlyCustomFamilyDescription GetCustomFamilyDescription(this IRepositoryReadAccess readAccess, ModelId modelId)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            if (!readAccess.TryGetCustomFamilyDescription(modelId, out var result))
                Guard.ThrowHelper.ThrowInvalidOperationException($"Custom family description with modelId: {modelId} was not found!");

            return result;
        }

        [PublicAPI]
        public static IReadOnlyRepositoryPropertyDescription GetRepositoryPropertyDescription(this IRepositoryReadAccess readAccess, InstanceId propertyDescriptionId)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            if (!readAccess.TryGetRepositoryPropertyDescription(propertyDescriptionId, out var result))
                Guard.ThrowHelper.ThrowInvalidOperationException($"Repository property description with id: {propertyDescriptionId} was not found!");

            return result;
        }

        [PublicAPI]
        public static IReadOnlyFamily GetFamily(this IRepositoryReadAccess readAccess, FamilyId familyId)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            if (!readAccess.TryGetFamily(familyId, out var result))
                Guard.ThrowHelper.ThrowInvalidOperationException($"Family with id: {familyId} was not found!");

            return result;
        }

        [PublicAPI]
        public static IReadOnlyCustomFamily GetCustomFamily(this IRepositoryReadAccess readAccess, FamilyId familyId)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            // GetCustomFamily and GetPredefinedFamily share this message text with GetFamily, so
            // the message alone does not tell which family kind was requested.
            if (!readAccess.TryGetCustomFamily(familyId, out var result))
                Guard.ThrowHelper.ThrowInvalidOperationException($"Family with id: {familyId} was not found!");

            return result;
        }
        
        [PublicAPI]
        public static IReadOnlyPredefinedFamily GetPredefinedFamily(this IRepositoryReadAccess readAccess, FamilyId familyId)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            if (!readAccess.TryGetPredefinedFamily(familyId, out var result))
                Guard.ThrowHelper.ThrowInvalidOperationException($"Family with id: {familyId} was not found!");

            return result;
        }

        #endregion
    }
}
