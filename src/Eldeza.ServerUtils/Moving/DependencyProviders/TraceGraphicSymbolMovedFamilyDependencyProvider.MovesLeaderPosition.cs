/*
 * Adds to the moved-object list the predefined family that holds a trace graphic symbol's leader
 * position, so the leader moves with the symbol, unless the RetainLeader suppression asks for it
 * to stay.
 */
using Eldeza.Cloning.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.Moving.DependencyProviders
{
    [InstancePerMatchingLifetimeScope(typeof(IRepositoryMetadataLifetimeTag))]
    internal sealed class TraceGraphicSymbolMovedFamilyDependencyProvider :
        SpecificMovedFamilyDependencyProvider<ITraceGraphicSymbol>
    {
        public TraceGraphicSymbolMovedFamilyDependencyProvider(
            IBasicData basicData,
            ILengthValueConverter lengthValueConverter)
        : base(basicData, lengthValueConverter)
        {}

        protected override void GetObjectsToMove(
            ITraceGraphicSymbol family,
            ConstantList<ProductInstanceOrFamilyId>.Builder movedObjectsBuilder,
            IRepositoryReadAccess connection,
            RuntimeClonerSuppressors runtimeClonerSuppressors)
        {
            // retainLeader is true only when the suppression is present and its data is true; when
            // the suppression is absent, the leader moves by default.
            var retainLeader = runtimeClonerSuppressors.TryGetValue(CreateProductConnectionObjectSuppression.RetainLeader, out var value) && value.GetData<bool>();

            // Checks run left to right, so under RetainLeader no lookup is made. A missing
            // property or a family that does not exist is skipped without error.
            if (!retainLeader
                && family.TryGetIdPropertyValue(basicData.SpacialObjectLeaderPosition, out var idPropertyValue)
                && connection.GetPredefinedFamilyContainer()
                    .TryGetObject(idPropertyValue.Value.As<IPredefinedFamily>(), out var leaderPositionFamily))
            {
                // The family's Id is added, not the family object itself.
                movedObjectsBuilder.Add(leaderPositionFamily.Id);
            }
        }
    }
}
