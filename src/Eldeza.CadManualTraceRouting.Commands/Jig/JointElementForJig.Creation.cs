using System.Diagnostics.CodeAnalysis;
using Eldeza.Geometry;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands.Jig
{
    /// <summary>
    /// The placements of a joint element for the jig, written from the callers of the private constructor's
    /// fields (no file of the first commit holds this half): the segment routed after the element starts
    /// where the element's To side meets the trace axis, and leaves along the To side's direction.
    /// </summary>
    internal sealed partial class JointElementForJig
    {
        /// <summary>
        /// A straight element (an angle of π between its sides, a coupling or reducer) turns nothing: the
        /// next segment goes on along the element's To side, whatever the axis kind, and cannot be turned.
        /// </summary>
        private static bool TryCreateSymmetricalZeroAngle(AxialJointElement axialJointElement, [MaybeNullWhen(false)] out JointElementForJig result)
        {
            var jointElement = axialJointElement.JointElement;
            if (!jointElement.Angle.Equals(Angle.Pi, StraightAngleEpsilon))
            {
                result = null;
                return false;
            }

            result = new JointElementForJig(
                axialJointElement,
                axialJointElement.ToTraceAxisPosition - axialJointElement.FromTraceAxisPosition,
                jointElement.To.Position - axialJointElement.ToTraceAxisPosition,
                SpaceVector.Zero,
                axialJointElement.FromTraceAxisPosition,
                jointElement.To.Direction,
                fixedAngleDirection: true);
            return true;
        }

        /// <summary>
        /// The segment starts on the structure axis: where the line through the element's To side, along
        /// its From direction, crosses the trace's own axis.
        /// </summary>
        private static JointElementForJig CreateJointElementByStructureAxis(
            AxialJointElement axialJointElement, ConnectionForJointElement connectionForJointElement, TraceGeometry traceGeometry)
        {
            var jointElement = axialJointElement.JointElement;
            var alignedEndPosition = GetAlignedEndJointElementPosition(traceGeometry, jointElement);
            var structureAxisStart = connectionForJointElement.AxisPosition ?? axialJointElement.FromTraceAxisPosition;
            return new JointElementForJig(
                axialJointElement,
                alignedEndPosition - structureAxisStart,
                jointElement.To.Position - alignedEndPosition,
                SpaceVector.Zero,
                GetTraceAxesIntersection(axialJointElement),
                jointElement.To.Direction,
                jointElement.From.IsOrientationFixed());
        }

        /// <summary>
        /// The segment starts where the element's To side meets the trace axis of the routed axis kind.
        /// </summary>
        private static JointElementForJig CreateJointElement(AxialJointElement axialJointElement, ConnectionForJointElement connectionForJointElement)
        {
            var jointElement = axialJointElement.JointElement;
            return new JointElementForJig(
                axialJointElement,
                axialJointElement.ToTraceAxisPosition - axialJointElement.FromTraceAxisPosition,
                jointElement.To.Position - axialJointElement.ToTraceAxisPosition,
                SpaceVector.Zero,
                GetTraceAxesIntersection(axialJointElement),
                jointElement.To.Direction,
                jointElement.From.IsOrientationFixed());
        }

        /// <summary>
        /// Where the trace axis through the From side meets the one through the To side; the From side's
        /// position when the axes coincide.
        /// </summary>
        private static Position3D GetTraceAxesIntersection(AxialJointElement axialJointElement)
        {
            var jointElement = axialJointElement.JointElement;
            return LineIntersectionHelper.TryGetSingleIntersectionPointForTwoRays(
                axialJointElement.FromTraceAxisPosition, jointElement.From.Direction,
                axialJointElement.ToTraceAxisPosition, jointElement.To.Direction,
                out var intersection)
                ? intersection
                : axialJointElement.FromTraceAxisPosition;
        }

        private static readonly Angle StraightAngleEpsilon = new(1e-6);
    }
}
