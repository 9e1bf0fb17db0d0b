using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.Guard;

namespace Eldeza.AssociativityObjects
{
    /// <summary>
    /// Structure providing traces joined to the same node to which one of them is model joint
    /// </summary>
    public readonly ref struct NonStretchableTracesGraphNodes
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="joints">Joint list</param>
        /// <param name="traces">Traces which joined to joint list</param>
        internal NonStretchableTracesGraphNodes(ReadOnlySet<IJointNode> joints, ReadOnlySet<ITraceNode> traces)
        {
            // Both sets must be initialized structs, so a default instance never reaches the
            // Traces or Joints properties.
            Guard.ThrowIf.Argument.IsStructNotInitialized(joints.IsValid, nameof(joints));
            Guard.ThrowIf.Argument.IsStructNotInitialized(traces.IsValid, nameof(traces));

            // Holds the given sets as they are, so if the caller keeps changing them afterwards,
            // this view shows those changes.
            Joints = joints;
            Traces = traces;
        }

        /// <summary>
        /// Joined traces
        /// </summary>
        public ReadOnlySet<ITraceNode> Traces { get; }

        /// <summary>
        /// Joined node
        /// </summary>
        public ReadOnlySet<IJointNode> Joints { get; }
    }
}
