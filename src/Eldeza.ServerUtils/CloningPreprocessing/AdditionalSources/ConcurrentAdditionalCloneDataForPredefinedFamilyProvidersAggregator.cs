using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ServerUtils.Cloning;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources
{
    /// <summary>
    /// Объект, предоставляющий список объектов репозитария, которые необходимо докопировать как зависимости указанных
    /// семейств
    /// </summary>
    /// <remarks>
    /// <para>
    /// Этот объект является агрегатором, который содержит объект <see
    /// cref="IConcurrentAdditionalCloneDataForPredefinedFamilyProvider" />, выполняющие предоставление объектов для
    /// копирования. Фактическая функциональность текущего объекта - решать какие копии предоставлять, в зависимости от
    /// типов копий
    /// </para>
    /// <para>
    /// Возможные копии репозиторных объектов, которые могут быть предоставлены данным объектом.
    /// Каждый элемент списка может появиться, а может и не появиться, в зависимости от исходного фрагмента:
    /// <list type="bullet">
    /// <item><description><see cref="CloneSourceWithTransformation.RepositoryObject" /> - само копируемое семейство</description></item>
    /// <item>
    ///     <description>
    ///         <see cref="ILeaderBase.IdOfBoundProductInstance" /> - объекты в группе выносок <br />
    ///         <see cref="IBlanketObject.HiddenObjectId" /> - объекты в группе заливок <br />
    ///     </description>
    /// </item>
    /// </list>
    /// </para>
    /// </remarks>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAdditionalCloneDataForPredefinedFamilyProvidersAggregator
        : IConcurrentAdditionalCloneDataProvider
    {
        /// <summary>
        /// The order of this list decides the order of the concatenated results.
        /// </summary>
        private readonly IReadOnlyList<IConcurrentAdditionalCloneDataForPredefinedFamilyProvider> _providers;

        public ConcurrentAdditionalCloneDataForPredefinedFamilyProvidersAggregator(
            IConcurrentRepositoryDataSchema dataSchema,
            IReadOnlyList<IConcurrentAdditionalCloneDataForPredefinedFamilyProvider> providers)
        {
            Guard.ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));
            Guard.ThrowIf.Argument.IsNull(providers, nameof(providers));

            // Tells the caller that this aggregator handles predefined family data. The cast in
            // Provide relies on the caller routing by this id.
            SourceDataTypeId = dataSchema.GetPredefinedFamilyData().DataTypeId;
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

            // This cast throws InvalidCastException if an object of another data type is passed
            // in.
            var predefinedFamilyToClone = (IReadOnlyPredefinedFamily)cloneSource.RepositoryObject;
            var transformBy = cloneSource.TransformBy;
            var additionalCloneData = AdditionalCloneData.Empty();

            foreach (var provider in _providers.ToReadOnly())
            {
                // Several providers can match one family. Their results are all kept, each
                // appended after the previous ones.
                var isApplicable = provider.FamilyBaseType.IsAssignableFrom(
                    predefinedFamilyToClone.FamilyDescription.FamilyType);

                if (!isApplicable)
                {
                    continue;
                }

                var newCloneData = provider.Provide(
                    predefinedFamilyToClone, transformBy, viewsCloningContext, connection);

                // Results are chained lazily. An empty result from a provider adds nothing.
                additionalCloneData = additionalCloneData.Concat(newCloneData);
            }

            return additionalCloneData;
        }
    }
}
