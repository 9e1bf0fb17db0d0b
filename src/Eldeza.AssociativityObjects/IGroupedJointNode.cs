using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.AssociativityObjects
{
    /// <summary>
    /// Joint node grouping joints and the traces between them, which move together
    /// </summary>
    public interface IGroupedJointNode : IJointNode
    {
        /// <summary>
        /// Grouped joints
        /// </summary>
        ReadOnlySet<IJointNode> Joints { get; }

        /// <summary>
        /// Grouped traces
        /// </summary>
        ReadOnlySet<ITraceNode> Traces { get; }
    }
}
