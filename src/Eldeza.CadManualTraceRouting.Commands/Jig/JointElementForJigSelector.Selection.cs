using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.CadPlatform;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands.Jig
{
    /// <summary>
    /// The selection itself, written from the selector's other half, its callers (the jig, the command, the routing state)
    /// and Eldeza.Geometry's geometry; no file of the first commit holds it. The segment starts at the routing state's end position.
    /// From a connection, each joint element that fits it is turned about the connection's axis toward the cursor (when
    /// it may turn), and the element, or the straight run with no element (when the trace to insert fits the connection
    /// as it is), whose direction lies nearest the cursor's is taken, with every element turning the same way, in
    /// priority order; with no connection the segment leaves toward the cursor. The segment then starts at the taken
    /// element's outlet.
    /// </summary>
    internal sealed partial class JointElementForJigSelector
    {
        private bool SelectJointElementsAndPositions(
            CadEnvironment cadEnvironment,
            in Position3D currentPoint,
            bool isNotMouseInput,
            out bool drawAxis,
            out JointElementForJig acquiredJointElement,
            out IReadOnlyList<JointElementForJig> jointElementForJigs,
            out IReadOnlyList<Polyline3D> geometryOfNextJointElement,
            out Position3D acquiredCurrentPoint,
            out Position3D acquiredStartPositionCandidate,
            out Position3D acquiredEndPositionCandidate)
        {
            drawAxis = false;
            acquiredJointElement = null!;
            jointElementForJigs = Array.Empty<JointElementForJig>();
            geometryOfNextJointElement = Array.Empty<Polyline3D>();
            acquiredCurrentPoint = currentPoint;
            acquiredStartPositionCandidate = currentPoint;
            acquiredEndPositionCandidate = currentPoint;

            if (!_informationProvider.TryGetEndTracePosition(out var startPosition)
                || !_informationProvider.TryGetTraceToInsert(out var traceToInsert))
            {
                return false;
            }

            // A typed point gives the length of the segment; its direction still comes from the joint element.
            var requestedTraceLength = startPosition.DistanceTo(currentPoint);
            var connectionForJointElement = _informationProvider.GetConnectionForJointElement();
            SpaceVector projection;
            if (connectionForJointElement is null)
            {
                if (!TryGetFreeSegment(startPosition, currentPoint, isNotMouseInput, requestedTraceLength, out acquiredJointElement, out projection))
                {
                    return false;
                }

                jointElementForJigs = [acquiredJointElement];
            }
            else if (!TryGetJointElementSatisfyingFixation(
                         startPosition,
                         currentPoint,
                         connectionForJointElement.ConnectionPoint.Direction,
                         connectionForJointElement,
                         traceToInsert,
                         _informationProvider.GetCompatibleJointElementsInPriorityOrderForPreviousTraceConnection(),
                         isNotMouseInput,
                         requestedTraceLength,
                         out acquiredJointElement,
                         out jointElementForJigs,
                         out _,
                         out projection))
            {
                return false;
            }

            var segmentStart = startPosition + acquiredJointElement.OffsetFromStartPosition;
            var segmentEnd = segmentStart + projection;
            // From a connection the joint element at the start sets the segment's direction, so an incut at its end may
            // only move the end along it.
            if (!CanTransverselyIncutTraceIfNeeded(
                    cadEnvironment,
                    traceToInsert,
                    currentAxisDirectionFixed: connectionForJointElement is not null,
                    segmentStart,
                    currentPoint,
                    ref segmentEnd,
                    out geometryOfNextJointElement,
                    out drawAxis))
            {
                return false;
            }

            acquiredStartPositionCandidate = segmentStart;
            acquiredEndPositionCandidate = segmentEnd;
            return true;
        }

        /// <summary>
        /// With no connection to start from, the segment leaves the start toward the cursor's point as the selected
        /// point fixation fixes it, with no joint element.
        /// </summary>
        private bool TryGetFreeSegment(
            in Position3D startPosition,
            in Position3D currentPoint,
            bool isNotMouseInput,
            Distance requestedTraceLength,
            out JointElementForJig acquiredJointElement,
            out SpaceVector projection)
        {
            acquiredJointElement = null!;
            projection = SpaceVector.Zero;
            var pointFixation = _manualTraceRoutingViewModel.SelectedPointFixation;
            var towardsCursor = pointFixation.Fix(currentPoint) - startPosition;
            if (towardsCursor.IsZero())
            {
                return false;
            }

            var direction = towardsCursor.Normalize();
            var currentVector = currentPoint - startPosition;
            if (!pointFixation.TryFix(ref direction, ref currentVector, isNotMouseInput, requestedTraceLength, ref projection)
                || projection.IsZero())
            {
                return false;
            }

            acquiredJointElement = JointElementForJig.CreateWithoutJointElement(direction, SpaceVector.Zero, startPosition);
            return true;
        }

        /// <summary>
        /// The joint elements whose direction lies nearest the cursor's, in priority order, and the cursor's vector from
        /// the start of the segment after the first of them; none when the cursor is at the start.
        /// </summary>
        private (SpaceVector CurrentVector, IReadOnlyList<JointElementForJig> JointElementForJigs) GetVectorsAndJointAngle(
            in Position3D acquiredStartPositionCandidate,
            in Position3D acquiredCurrentPoint,
            in Vector3 previousTraceVector,
            ConnectionForJointElement connectionForJointElement,
            TraceProductDescription traceToInsert,
            ConstantList<JointElementForJig> availableAngles)
        {
            var cursorVector = acquiredCurrentPoint - acquiredStartPositionCandidate;
            if (cursorVector.IsZero())
            {
                return (cursorVector, Array.Empty<JointElementForJig>());
            }

            var cursorDirection = cursorVector.Normalize();
            var candidates = new List<JointElementForJig>();
            // The straight run needs no joint element only where the trace to insert fits the connection as it is.
            if (connectionForJointElement.ConnectionPoint.GeometryEquals(traceToInsert.Geometry.BeginConnectionPoint))
            {
                candidates.Add(JointElementForJig.CreateWithoutJointElement(
                    previousTraceVector,
                    connectionForJointElement.ConnectionPoint.Position - acquiredStartPositionCandidate,
                    acquiredStartPositionCandidate));
            }

            var traceAxisKind = _informationProvider.GetTraceAxisKind();
            foreach (var jointElement in availableAngles)
            {
                candidates.Add(TurnTowards(jointElement, cursorDirection, connectionForJointElement, traceToInsert, traceAxisKind));
            }

            if (candidates.Count == 0)
            {
                return (cursorVector, Array.Empty<JointElementForJig>());
            }

            var nearest = candidates.MinBy(candidate => candidate.AngleDirection.AngleTo(cursorDirection).Radians)!;
            var turningAlike = candidates
                .Where(candidate => (candidate.AxialJointElement is null) == (nearest.AxialJointElement is null)
                                    && candidate.AngleDirection.AngleTo(nearest.AngleDirection).Radians <= Angle.Epsilon.Radians)
                .ToList();
            var segmentStart = acquiredStartPositionCandidate + turningAlike[0].OffsetFromStartPosition;
            return (acquiredCurrentPoint - segmentStart, turningAlike);
        }

        /// <summary>
        /// The element turned about the axis of the side it joins by, so that its direction faces
        /// <paramref name="wantedDirection"/> as near as it can; as it is when it may not turn or either direction runs
        /// along that axis.
        /// </summary>
        private static JointElementForJig TurnTowards(
            JointElementForJig jointElement,
            in Vector3 wantedDirection,
            ConnectionForJointElement connectionForJointElement,
            TraceProductDescription traceToInsert,
            TraceAxisKind traceAxisKind)
        {
            if (jointElement.FixedAngleDirection || jointElement.AxialJointElement is null)
            {
                return jointElement;
            }

            // Eldeza.Geometry's rotation turns the element's directions about the reversed From direction, by the opposite of the
            // angle it is given.
            var axis = (-jointElement.AxialJointElement.JointElement.From.Direction).Normalize();
            var elementAcross = AcrossAxis(jointElement.AngleDirection, axis);
            var wantedAcross = AcrossAxis(wantedDirection, axis);
            if (elementAcross.IsZero() || wantedAcross.IsZero())
            {
                return jointElement;
            }

            var rotation = elementAcross.AngleTo(wantedAcross, axis);
            return jointElement.TryRotateJigElementWithFixedAxisPosition(-rotation, connectionForJointElement, traceToInsert, traceAxisKind, out var turned)
                ? turned
                : jointElement;
        }

        /// <summary>
        /// The part of <paramref name="direction"/> across the unit <paramref name="axis"/>.
        /// </summary>
        private static Vector3 AcrossAxis(in Vector3 direction, in Vector3 axis)
        {
            var along = direction.DotProduct(axis);
            return new Vector3(direction.X - axis.X * along, direction.Y - axis.Y * along, direction.Z - axis.Z * along);
        }

        /// <summary>
        /// The segment ends in a transverse incut when the target is a trace: of the joint elements that fit the trace
        /// where the segment meets it, the one turned nearest the way the segment comes is taken; the segment must come
        /// along <paramref name="vectorBetweenTarget"/>, against the element's direction. With a direction that may
        /// change the end moves onto the element's outlet, else onto the segment's line beside it. A target that is no
        /// trace asks for no incut; a trace with no such element refuses the segment.
        /// </summary>
        private bool CanTransverselyIncutTrace(
            ProductInstanceId target,
            TraceProductDescription traceToInsert,
            bool currentAxisDirectionFixed,
            in Position3D acquiredStartPositionCandidate,
            in Position3D acquiredCurrentPoint,
            ref Position3D acquiredEndPositionCandidate,
            out Vector3 vectorBetweenTarget,
            out IReadOnlyList<Polyline3D> geometryOfNextJointElement)
        {
            geometryOfNextJointElement = Array.Empty<Polyline3D>();
            var segment = acquiredEndPositionCandidate - acquiredStartPositionCandidate;
            vectorBetweenTarget = segment.IsZero() ? Vector3.Zero : segment.Normalize();
            if (!TryGetConnectionWithAxisForJointElement(target, acquiredStartPositionCandidate, acquiredCurrentPoint, out var connectionForJointElement, out _, out _))
            {
                return true;
            }

            var towardsStart = currentAxisDirectionFixed
                ? -vectorBetweenTarget
                : (acquiredStartPositionCandidate - connectionForJointElement.ConnectionPoint.Position).Normalize(ZeroVectorStrategy.DoNothing);
            if (towardsStart.IsZero())
            {
                return false;
            }

            var traceAxisKind = _informationProvider.GetTraceAxisKind();
            JointElementForJig? incutElement = null;
            foreach (var jointElement in _informationProvider.GetCompatibleJointElementsInPriorityOrder(connectionForJointElement))
            {
                var turned = TurnTowards(jointElement, towardsStart, connectionForJointElement, traceToInsert, traceAxisKind);
                if (incutElement is null
                    || turned.AngleDirection.AngleTo(towardsStart).Radians < incutElement.AngleDirection.AngleTo(towardsStart).Radians)
                {
                    incutElement = turned;
                }
            }

            if (incutElement?.AxialJointElement is null)
            {
                return false;
            }

            vectorBetweenTarget = -incutElement.AngleDirection;
            var outlet = incutElement.AxialJointElement.ToTraceAxisPosition;
            acquiredEndPositionCandidate = currentAxisDirectionFixed
                ? outlet.NearestPointAtLine(acquiredStartPositionCandidate, acquiredEndPositionCandidate)
                : outlet;
            geometryOfNextJointElement = [incutElement.GetPassingAxis()];
            return true;
        }

        /// <summary>
        /// True when the segment from <paramref name="start"/> to <paramref name="end"/> runs along
        /// <paramref name="vectorBetweenTarget"/>, the way the joint element at its end takes it.
        /// </summary>
        private static bool AngleAvailableForInsertion(in Position3D start, in Position3D end, in Vector3 vectorBetweenTarget)
        {
            var segment = end - start;
            return !segment.IsZero()
                   && segment.Normalize().AngleTo(vectorBetweenTarget).Radians <= Angle.Epsilon.Radians;
        }
    }
}
