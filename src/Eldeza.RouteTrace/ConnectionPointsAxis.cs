/*
 * Holds one axis as produced by ConnectionPointsAxes.Enumerator: its two end points and whether
 * either end was flagged as connected by the builder.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.RouteTrace;

internal sealed class ConnectionPointsAxis
{
    public ConnectionPointInstance Begin { get; }
    public ConnectionPointInstance End { get; }

    public bool Connected { get; }

    public ConnectionPointsAxis(ConnectionPointInstance begin, ConnectionPointInstance end, bool isAxisConnected)
    {
        Guard.ThrowIf.Argument.IsNull(end);
        Guard.ThrowIf.Argument.IsNull(begin);

        Begin = begin;
        End = end;
        Connected = isAxisConnected;
    }


    /// <summary>
    /// True when both ends sit at the same position within Meter.Epsilon, as for an axis built from
    /// a single point.
    /// </summary>
    public bool IsDegenerate
    {
        get
        {
            var beginPosition = Begin.Position;
            var endPosition = End.Position;

            return beginPosition.Equals(endPosition, Meter.Epsilon);
        }
    }
}
