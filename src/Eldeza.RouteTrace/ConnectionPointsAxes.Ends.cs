using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.RouteTrace;

internal readonly partial struct ConnectionPointsAxes
{
    public readonly partial struct Builder
    {
        /// <summary>
        /// Keeps as Begin and End the two most distant of the axis' ends and the new point; an end the new
        /// point replaces gives up its connected mark with its place.
        /// </summary>
        private static void UpdateAxisEnds(AxisDataHolder axis, ConnectionPointInstance connection)
        {
            var position = connection.Position;
            var beginPosition = axis.Begin.Position;
            var endPosition = axis.End.Position;
            var length = beginPosition.DistanceTo(endPosition).Meter;
            var fromBegin = position.DistanceTo(beginPosition).Meter;
            var fromEnd = position.DistanceTo(endPosition).Meter;

            if (fromBegin > length && fromBegin >= fromEnd)
            {
                axis.End = connection;
                axis.IsEndConnected = false;
            }
            else if (fromEnd > length)
            {
                axis.Begin = connection;
                axis.IsBeginConnected = false;
            }
        }
    }
}
