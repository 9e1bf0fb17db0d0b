/*
 * Adapts stamp families to the drawable family data creator contract. Create checks that the
 * family is an IStamp and hands all the reading to StampDataReader.Read, along with the value
 * sources and table template builder kept from construction. TableInStampDataCreatorBase calls the
 * same reader for a table's owning stamp, so a stamp is read the same way in both places.
 */
#nullable enable
namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating
{
    using Core.Container.Attributes;
    using Core.Container.LifetimeScopes;
    using Documentation.StampValueSources;
    using ModelsRepository.BasicData;
    using ModelsRepository.BasicData.Documentation;
    using ModelsRepository.Connection;
    using ModelsRepository.DataCache;
    using ModelsRepository.DataCache.Documentation;
    using Prisarix.Common.Guard;
    using System;
    using TableView.ProfileDataBuilding;

    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class StampDataCreator : IDrawableFamilyDataCreator
    {
        /// <summary>
        /// Concurrent services held by this request-scoped instance and forwarded unchanged on
        /// every Create call.
        /// </summary>
        private readonly IConcurrentStampValueSources _valueSources;
        private readonly IConcurrentTableTemplateBuilder _templateBuilder;

        public StampDataCreator(
            IConcurrentStampValueSources valueSources,
            IConcurrentTableTemplateBuilder templateBuilder)
        {
            ThrowIf.Argument.IsNull(valueSources, nameof(valueSources));
            ThrowIf.Argument.IsNull(templateBuilder, nameof(templateBuilder));

            _valueSources = valueSources;
            _templateBuilder = templateBuilder;
        }

        public Type FamilyInterfaceType => typeof(IStamp);

        public IDataCacheEntry<IDrawableFamilyData> Create(IDrawable family, IRepositoryReadAccess readConnection)
        {
            ThrowIf.Argument.IsNull(family, nameof(family));
            ThrowIf.Argument.IsNull(readConnection, nameof(readConnection));

            // Any family that is not a stamp throws rather than getting an empty entry.
            if (family is not IStamp stampFacade)
                throw new InvalidOperationException($"Unsupported type: {family.GetType()}");

            return StampDataReader.Read(stampFacade, readConnection, _valueSources, _templateBuilder);
        }
    }
}
