/*
 * Adds to the moved-object list the anchor that a slope leader is placed against, so the anchor
 * moves along with the leader. The anchor is added only when the leader has both a distance and an
 * angle in plan and refers to an anchor point by id. The anchor must exist in the same repository.
 */
using System;
using Eldeza.Cloning.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.Moving.DependencyProviders
{
    [InstancePerMatchingLifetimeScope(typeof(IRepositoryMetadataLifetimeTag))]
    internal sealed class SlopeLeaderMovedFamilyDependencyProvider : SpecificMovedFamilyDependencyProvider<ISlopeLeader>
    {
        public SlopeLeaderMovedFamilyDependencyProvider(
            IBasicData basicData,
            ILengthValueConverter lengthValueConverter)
        : base(basicData, lengthValueConverter) {}

        protected override void GetObjectsToMove(
            ISlopeLeader family,
            ConstantList<ProductInstanceOrFamilyId>.Builder movedObjectsBuilder,
            IRepositoryReadAccess connection,
            RuntimeClonerSuppressors runtimeClonerSuppressors)
        {
            // All three conditions must hold; if any is missing, nothing is added and the leader
            // moves alone.
            if (family.HasValue(basicData.SpacialObjectDistance) &&
                family.HasValue(basicData.SpacialObjectAngleInPlan) &&
                family.TryGetIdPropertyValue(basicData.AnchorPoint, out var anchorPoint))
            {
                // The anchor id is resolved against the product space object container of the
                // connection the caller passed in.
                if (connection
                    .GetReadOnlyProductSpaceObjectContainer()
                    .TryGetItem(anchorPoint.Value, out var anchor))
                {
                    movedObjectsBuilder.Add(anchor);
                }
                else
                {
                    // An anchor id with no matching item throws instead of being skipped, which
                    // aborts collecting the objects to move.
                    throw new Exception($"Anchor {anchorPoint.Value} does not exist in repository");
                }
            }
        }
    }
}
