/*
 * Decides how a victim connection can be joined to a host trace at a position on one of the
 * trace's axes. Every public method starts the same way. It takes the trace connection point
 * nearest that position and asks TraceAxesMatcher to match the victim against it. If there is no
 * match, the method ends at once with false or an empty list. CanConnectDirectly then only tests
 * whether the two points connect. The other two methods use GetFeasibleCandidates, which keeps
 * only provider candidates whose trunk the victim can host. TrySelectJointElement picks one
 * allowed by a whitelist. GetFeasibleJointElements allows every product and returns placements for
 * all.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ServerUtils.Trace
{
    [IReadOnly]
    [InstancePerMatchingLifetimeScopeAttribute(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentTraceConnectionsProvider : IConcurrentTraceConnectionsProvider
    {
        /// <summary>
        /// Supplies axial joint element candidates. The candidates are filtered here and are never
        /// returned unfiltered.
        /// </summary>
        private readonly IConcurrentAxialJointElementCandidateProvider _candidateProvider;

        public ConcurrentTraceConnectionsProvider(IConcurrentAxialJointElementCandidateProvider candidateProvider)
        {
            Guard.ThrowIf.Argument.IsNull(candidateProvider, nameof(candidateProvider));
            _candidateProvider = candidateProvider;
        }

        /// <summary>
        /// Checks whether two trace axes of different kinds could be connected to each other.
        /// </summary>
        /// <param name="victimConnectionPoint">The provider of axes, that must be connected to the host trace.</param>
        /// <param name="traceGeometry">Geometry of the host trace.</param>
        /// <param name="traceAxisKind">The kind of the host trace axis to attach the victim trace axis to.</param>
        /// <param name="traceAxisPosition">The position on trace axis to attach the victim trace axis to.</param>
        public bool CanConnectDirectly(ConnectionForJointElement victimConnectionPoint, TraceGeometry traceGeometry, TraceAxisKind traceAxisKind, Position3D traceAxisPosition, bool canRotateTrace)
        {
            Guard.ThrowIf.Argument.IsNull(victimConnectionPoint, nameof(victimConnectionPoint));
            Guard.ThrowIf.Argument.IsNull(traceGeometry, nameof(traceGeometry));

            // The host's nearest connection point is used as the other end of the connection,
            // whatever the exact traceAxisPosition is.
            var traceConnection = traceGeometry.GetNearestConnectionPoint(traceAxisPosition);
            // When the axes cannot be matched, the points are not compared at all and the answer
            // is false.
            if (!TraceAxesMatcher.TryMatchAxes(victimConnectionPoint, in traceConnection, traceAxisKind, traceAxisPosition, out var axes))
                return false;

            var victimConnection = victimConnectionPoint.ConnectionPoint;
            // canRotateTrace is passed on, so whether the trace may turn to connect is decided
            // inside ArePointsConnected.
            return ConnectionPointsHelper.ArePointsConnected(in victimConnection, in traceConnection, canRotateTrace);
        }

        public bool TrySelectJointElement(
            IRepositoryReadAccess readAccess,
            ConnectionForJointElement victimConnectionPoint,
            TraceGeometry traceGeometry,
            TraceAxisKind traceAxisKind,
            Position3D traceAxisPosition,
            JointElementProductsWhitelist jointElementProductsWhitelist,
            bool canRotateTrace,
            out JointElementPlacement selectedJointElement)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(victimConnectionPoint, nameof(victimConnectionPoint));
            Guard.ThrowIf.Argument.IsNull(traceGeometry, nameof(traceGeometry));
            Guard.ThrowIf.Argument.IsNull(jointElementProductsWhitelist, nameof(jointElementProductsWhitelist));

            // The out value is set before any early return. Callers that get false receive the
            // default placement.
            selectedJointElement = default;

            var traceConnectionPoint = traceGeometry.GetNearestConnectionPoint(traceAxisPosition);
            if (!TraceAxesMatcher.TryMatchAxes(victimConnectionPoint, in traceConnectionPoint, traceAxisKind, traceAxisPosition, out var axes))
                return false;

            // The whitelist is applied by the candidate provider. The hosting filter in
            // GetFeasibleCandidates is then applied to what remains.
            var candidates = GetFeasibleCandidates(
                readAccess,
                victimConnectionPoint,
                traceGeometry,
                traceConnectionPoint,
                axes,
                jointElementProductsWhitelist,
                canRotateTrace
            );

            // The choice among feasible candidates depends on the matched axis kind and the host
            // connection point. A null result means nothing passed the filters, and the method
            // returns false.
            var joint = candidates.GetMoreSuitableJointElement(axes.MatchedAxisKind, in traceConnectionPoint);
            if (joint == null)
                return false;

            // The placement is recomputed for the chosen joint, so GetPlacement runs for it both
            // in the filter and here.
            selectedJointElement = GetPlacement(in axes, joint);
            return true;
        }

        public ConstantList<JointElementPlacement> GetFeasibleJointElements(
            IRepositoryReadAccess readAccess,
            ConnectionForJointElement victimConnectionPoint,
            TraceGeometry traceGeometry,
            TraceAxisKind traceAxisKind,
            Position3D traceAxisPosition,
            bool canRotateTrace
        )
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(victimConnectionPoint, nameof(victimConnectionPoint));
            Guard.ThrowIf.Argument.IsNull(traceGeometry, nameof(traceGeometry));

            var traceConnectionPoint = traceGeometry.GetNearestConnectionPoint(traceAxisPosition);
            if (!TraceAxesMatcher.TryMatchAxes(victimConnectionPoint, in traceConnectionPoint, traceAxisKind, traceAxisPosition, out var axes))
                return ConstantList<JointElementPlacement>.Empty;

            // Uses an allow-all whitelist, so the result covers every candidate that passes the
            // hosting check, each converted to its placement. ToConstantList forces the lazy
            // sequence here.
            return GetFeasibleCandidates(
                readAccess,
                victimConnectionPoint,
                traceGeometry,
                traceConnectionPoint,
                axes,
                JointElementProductsWhitelist.CreateAllowingAll(),
                canRotateTrace
            )
            .ToConstantList(candidate => GetPlacement(in axes, candidate));
        }

        /// <summary>
        /// Returns a deferred sequence. The hosting check runs only when the caller enumerates it,
        /// and runs again on each enumeration.
        /// </summary>
        private IEnumerable<AxialJointElement> GetFeasibleCandidates(
            IRepositoryReadAccess readAccess,
            ConnectionForJointElement victimConnectionPoint,
            TraceGeometry traceGeometry,
            ConnectionPointParameters traceConnection,
            MatchedTraceAxes axes,
            JointElementProductsWhitelist jointElementProductsWhitelist,
            bool canRotateTrace
        )
        {
            return _candidateProvider
                .GetAxialJointElementCandidates(
                    readAccess,
                    victimConnectionPoint,
                    traceGeometry,
                    traceConnection,
                    axes.TraceAxis.Position,
                    axes.MatchedAxisKind,
                    canRotateTrace,
                    jointElementProductsWhitelist
                )
                .Where(candidate => CanVictimHostCandidate(victimConnectionPoint, in axes, candidate));
        }

        /// <summary>
        /// Measures how far the placement shifts the victim along its own connection direction, and
        /// asks the victim whether it can take the trunk at that shift. For example, an offset of
        /// (0, 0, 0.2) with direction (0, 0, 2) normalizes to (0, 0, 1), giving 0.2 m. Any sideways
        /// part of the offset is dropped by the dot product.
        /// </summary>
        private static bool CanVictimHostCandidate(ConnectionForJointElement victimConnectionPoint, in MatchedTraceAxes axes, AxialJointElement candidate)
        {
            var placement = GetPlacement(in axes, candidate);

            // The direction is normalized so that the dot product yields a length in meters, not a
            // length scaled by the direction's magnitude.
            var unitVector = victimConnectionPoint.ConnectionPoint.Direction.Normalize();
            Meter victimAxisOffset = placement.OffsetForVictimTrace.DotProduct(in unitVector);
            return victimConnectionPoint.CanHostJointElement(candidate.JointElement.TrunkLength, victimAxisOffset);
        }

        /// <summary>
        /// Both the filter and the final results use this one calculator, so the offsets that were
        /// checked are the same offsets that are returned.
        /// </summary>
        private static JointElementPlacement GetPlacement(in MatchedTraceAxes axes, AxialJointElement candidate)
        {
            return JointElementOffsetsCalculator.GetFixedJointElementAndTraceOffsets(in axes, candidate);
        }
    }
}
