using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadManualTraceRouting.Commands
{
    /// <summary>
    /// Asks the user to pick a trace in the drawing, for the routing window's "parameters from another trace"
    /// (written from its implementation and callers: the first commit holds no contract).
    /// </summary>
    internal interface IConcurrentTraceSelector
    {
        /// <summary>
        /// False when the pick is cancelled or the picked entity shows no trace axis.
        /// </summary>
        bool TrySelectTraceFromDocument(out ProductInstanceId traceId);
    }
}
