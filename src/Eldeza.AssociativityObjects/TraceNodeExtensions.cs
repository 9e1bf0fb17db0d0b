using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AssociativityObjects
{
    /// <summary>
    /// Extension methods for <see cref="ITraceNode"/> interface
    /// </summary>
    public static class TraceNodeExtensions
    {
        /// <summary>
        /// Direction of the trace axis, from its begin to its end, of length 1
        /// </summary>
        /// <param name="trace">Trace node</param>
        public static Vector3 GetNormalizedAxis(this ITraceNode trace)
        {
            Guard.ThrowIf.Argument.IsNull(trace, nameof(trace));

            var (begin, end) = (trace.BeginAxis, trace.EndAxis);
            return new Vector3((end.X - begin.X).ValueInMeter(), (end.Y - begin.Y).ValueInMeter(), (end.Z - begin.Z).ValueInMeter()).Normalize();
        }
    }
}
