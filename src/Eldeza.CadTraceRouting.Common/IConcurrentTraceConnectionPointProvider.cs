using Eldeza.CadPlatform.Tasks;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTraceRouting.Common
{
    /// <summary>
    /// Finds the connection point a trace offers nearest a position.
    /// </summary>
    public interface IConcurrentTraceConnectionPointProvider
    {
        /// <summary>
        /// The trace's connection point at the target position (or the alternative one); null when the trace gives
        /// none.
        /// </summary>
        CadTask<TraceConnectionPointParameters?> TryGetTraceConnectionPointAsync(ProductInstanceId traceId,
            Position3D targetPosition, Position3D? alternativeTargetPosition);
    }
}
