/*
 * Gathers extra clone data for a product instance by calling every registered product-instance
 * provider in list order and concatenating their results. Unlike the predefined-family aggregator,
 * it applies no type filter, so each provider decides for itself whether it applies.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ServerUtils.Cloning;
using System.Collections.Generic;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAdditionalCloneDataForProductInstanceProvidersAggregator
        : IConcurrentAdditionalCloneDataProvider
    {
        /// <summary>
        /// The order of this list sets the order of entries in the combined result.
        /// </summary>
        private readonly IReadOnlyList<IConcurrentAdditionalCloneDataForProductInstanceProvider> _providers;

        public ConcurrentAdditionalCloneDataForProductInstanceProvidersAggregator(
            IConcurrentRepositoryDataSchema dataSchema,
            IReadOnlyList<IConcurrentAdditionalCloneDataForProductInstanceProvider> providers)
        {
            Guard.ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));
            Guard.ThrowIf.Argument.IsNull(providers, nameof(providers));

            // Fixed at construction from the schema's product instance data type.
            SourceDataTypeId = dataSchema.GetProductInstanceData().DataTypeId;
            _providers = providers;
        }

        public DataTypeId SourceDataTypeId { get; }

        public AdditionalCloneData Provide(
            CloneSourceWithTransformation cloneSource,
            ViewsCloningContext viewsCloningContext,
            IRepositoryReadAccess connection)
        {
            Guard.ThrowIf.Argument.IsNull(viewsCloningContext, nameof(viewsCloningContext));
            Guard.ThrowIf.Argument.IsNull(cloneSource, nameof(cloneSource));
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

            // The cast assumes the clone source holds a product instance; any other object throws
            // InvalidCastException.
            var productInstanceToClone = (IReadOnlyProductInstance)cloneSource.RepositoryObject;
            var additionalCloneData = AdditionalCloneData.Empty();

            // With an empty provider list, the result stays the empty value created above.
            foreach (var provider in _providers)
            {
                var newCloneData = provider.Provide(productInstanceToClone, viewsCloningContext, connection);
                additionalCloneData = additionalCloneData.Concat(newCloneData);
            }

            return additionalCloneData;
        }
    }
}
