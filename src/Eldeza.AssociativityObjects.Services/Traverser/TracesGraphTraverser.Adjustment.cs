namespace Eldeza.AssociativityObjects.Services.Traverser;

using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

using static Geometry.SpaceVectorExtensions;

/// <summary>
/// The joint offsets a traversal has applied, and how a joint with several traces takes an offset:
/// what is still missing across the incoming trace, and the share its stretchable traces take.
/// </summary>
internal sealed partial class TracesGraphTraverser
{
    private static partial class JointWithMultipleTraces
    {
        /// <summary>
        /// The joint slides along its stretchable traces (all parallel, none along the incoming
        /// trace) by as much as gives it the offset across the incoming trace: those traces only
        /// stretch and push nothing on. With no stretchable trace the joint takes the offset as
        /// it is.
        /// </summary>
        private static SpaceVector TransformTracesWithStretchingAndEvaluateJointOffset(Context traverserContext,
                                                                                       IJointNode jointNode,
                                                                                       TracesOfJoint tracesOfJoint,
                                                                                       in SpaceVector offset)
        {
            if (tracesOfJoint.StretchableTraces.Count is 0)
            {
                return offset;
            }

            Vector3 direction = tracesOfJoint.StretchableTraces[0].NormalizedAxis;
            Vector3 across = Along(direction, 1).GetPerpendicularComponentToAxis(tracesOfJoint.ExcludedTrace.NormalizedAxis).ToVector3();
            SpaceVector jointOffset = Along(direction, offset.ToVector3().DotProduct(across) / across.DotProduct(across));
            foreach ((ConnectedTracesGraphNode<ITraceNode> trace, _) in tracesOfJoint.StretchableTraces)
            {
                traverserContext.ApplyOffsetToTrace(trace, jointNode, jointOffset, SpaceVector.Zero);
            }

            return jointOffset;
        }

        private static SpaceVector Along(in Vector3 axis, double meters) =>
            new(ValueObjectsAccess.Meter.FromMeter(axis.X * meters), ValueObjectsAccess.Meter.FromMeter(axis.Y * meters), ValueObjectsAccess.Meter.FromMeter(axis.Z * meters));

        /// <summary>
        /// A joint reached through a trace needs, across that trace, what the trace's other joint
        /// has been moved by (the offset asked for while that joint has none), less what it has
        /// been moved by itself: so a joint both ends agree on is left as it is.
        /// </summary>
        private static class OffsetAdjuster
        {
            internal static SpaceVector Adjust(Context traverserContext, IJointNode joint, ITraceNode trace, in SpaceVector perpendicularToTraceOffset)
            {
                Guard.ThrowIf.Argument.IsNull(traverserContext);
                Guard.ThrowIf.Argument.IsNull(joint);
                Guard.ThrowIf.Argument.IsNull(trace);

                Vector3 axis = trace.GetNormalizedAxis();
                SpaceVector needed = traverserContext.TryGetAppliedOffsetForOppositeJoint(trace, joint, out SpaceVector oppositeOffset)
                    ? oppositeOffset.GetPerpendicularComponentToAxis(axis)
                    : perpendicularToTraceOffset;
                if (traverserContext.TryGetAppliedOffset(joint, out SpaceVector appliedOffset))
                {
                    needed -= appliedOffset.GetPerpendicularComponentToAxis(axis);
                }

                return needed.IsZero() ? SpaceVector.Zero : needed;
            }
        }
    }

    private sealed partial class State
    {
        /// <summary>
        /// Adds the offset to what the joint has been moved by in this traversal.
        /// </summary>
        internal void AddOffset(IJointNode joint, in SpaceVector offset)
        {
            Guard.ThrowIf.Argument.IsNull(joint);

            _appliedOffsetByJoint[joint] = _appliedOffsetByJoint.GetValueOrDefault(joint, SpaceVector.Zero) + offset;
        }
    }
}
