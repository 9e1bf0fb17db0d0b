using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands.Jig
{
    /// <summary>
    /// The placements the jig selector asks for besides a joint element's own, written from the selector's callers (no
    /// file of the first commit holds this half): a segment that goes on from the previous connection with no joint
    /// element, and the passing axis the jig draws for an element.
    /// </summary>
    internal sealed partial class JointElementForJig
    {
        /// <summary>
        /// No joint element: the segment starts at <paramref name="startPosition"/> itself and leaves along
        /// <paramref name="direction"/>, which cannot be turned; <paramref name="offsetToTraceCenter"/> leads from the
        /// start on the routed axis to the trace's centre there.
        /// </summary>
        public static JointElementForJig CreateWithoutJointElement(in Vector3 direction, in SpaceVector offsetToTraceCenter, in Position3D startPosition)
        {
            return new JointElementForJig(
                null,
                SpaceVector.Zero,
                offsetToTraceCenter,
                SpaceVector.Zero,
                startPosition,
                direction,
                fixedAngleDirection: true);
        }

        /// <summary>
        /// The element's passing axis: from the trace axis on its From side through the point where the trace axes meet
        /// to the trace axis on its To side.
        /// </summary>
        public Polyline3D GetPassingAxis()
        {
            Guard.ThrowIf.Field.IsNull(AxialJointElement, nameof(AxialJointElement));

            return new Polyline3D([AxialJointElement.FromTraceAxisPosition, _traceAxesIntersection, AxialJointElement.ToTraceAxisPosition]);
        }
    }
}
