using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AssociativityObjects
{
    /// <summary>
    /// Node of the traces graph standing for a trace, or a part of it, between two joints
    /// </summary>
    public interface ITraceNode : ITracesGraphNode
    {
        /// <summary>
        /// Connection point at the begin of the trace's geometry
        /// </summary>
        ConnectionPointParameters BeginTrace { get; }

        /// <summary>
        /// Connection point at the end of the trace's geometry
        /// </summary>
        ConnectionPointParameters EndTrace { get; }

        /// <summary>
        /// Begin of the trace axis
        /// </summary>
        Position3D BeginAxis { get; }

        /// <summary>
        /// End of the trace axis
        /// </summary>
        Position3D EndAxis { get; }

        /// <summary>
        /// Gets the id of the trace; a part of a trace has none
        /// </summary>
        bool TryGetId(out ProductInstanceId id);
    }
}
