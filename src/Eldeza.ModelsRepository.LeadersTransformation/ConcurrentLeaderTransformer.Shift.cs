using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.LeadersTransformation
{
    /// <summary>
    /// A leader's point or extension line end moved by a shift in the view (a dragged grip).
    /// </summary>
    internal sealed partial class ConcurrentLeaderTransformer
    {
        /// <summary>
        /// Reads the leader's global positions, moves them by the transformer and stores them back under the leader's
        /// binding, so a bound leader keeps following its instance.
        /// </summary>
        private void TransformLeader<TLeader>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<TLeader> leaderFamily,
            in SpaceVector modelShift,
            LeaderPositionParametersTransformer transformer) where TLeader : class, ILeaderBase
        {
            var leader = leaderFamily.Facade();
            var oldGlobalPositionParameters = GetGlobalPositions(readAccess, leader);
            var showProjection = TryGetOwnerView(leaderFamily, out var ownerView) && GetShowProjection(ownerView);
            var newGlobalPositionParameters = transformer(in oldGlobalPositionParameters, in modelShift, showProjection);

            var instanceTransformation = GetInstanceTransformation(readAccess, leader.IdOfBoundProductInstance);
            var cameraTransformation = GetCameraTransformation(leaderFamily);
            SetLocalLeaderPositionParameters(leaderFamily, leader.GetPositionBindingKind(), newGlobalPositionParameters, instanceTransformation, cameraTransformation);
        }

        /// <summary>
        /// The leader point moved in the view's plane; the height follows the shift's Z only where the view shows the
        /// projection.
        /// </summary>
        private static LeaderPositionParameters TransformLeaderPosition(in LeaderPositionParameters oldParameters, in SpaceVector shift, bool showProjection)
        {
            var (xyShift, zShift) = SplitShift(in shift);
            return oldParameters with
            {
                LeaderPosition = new Position2D(oldParameters.LeaderPosition.X + xyShift.X, oldParameters.LeaderPosition.Y + xyShift.Y),
                LeaderPositionHeight = Shift(oldParameters.LeaderPositionHeight, zShift, showProjection),
            };
        }

        /// <summary>
        /// The extension line's end moved in the view's plane; the height as for the leader point.
        /// </summary>
        private static LeaderPositionParameters TransformExtensionLinePosition(in LeaderPositionParameters oldParameters, in SpaceVector shift, bool showProjection)
        {
            var (xyShift, zShift) = SplitShift(in shift);
            return oldParameters with
            {
                ExtensionLinePosition = new Position2D(oldParameters.ExtensionLinePosition.X + xyShift.X, oldParameters.ExtensionLinePosition.Y + xyShift.Y),
                LeaderPositionHeight = Shift(oldParameters.LeaderPositionHeight, zShift, showProjection),
            };
        }

        private static Meter Shift(Meter height, Meter zShift, bool showProjection) => showProjection ? height + zShift : height;
    }
}
