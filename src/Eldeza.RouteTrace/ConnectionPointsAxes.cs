/*
 * Groups connection points into axes and answers queries over them. Builder.AddConnection attaches
 * each incoming point to the first existing axis whose Begin matrix is aligned with it, either by
 * flagging a coinciding end as connected or by passing it to UpdateAxisEnds; a point with no
 * aligned axis starts a new one-point axis. BuildAxes wraps the builder's own list, so the built
 * value and the builder share the same AxisDataHolder objects. Enumerator turns each holder into a
 * ConnectionPointsAxis that is Connected when either end was flagged.
 */
using System;
using System.Collections.Generic;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.RouteTrace;

internal readonly partial struct ConnectionPointsAxes
{
    private readonly List<AxisDataHolder> _axes;


    private ConnectionPointsAxes(List<AxisDataHolder> axes)
    {
        _axes = axes;
    }


    public Enumerator GetEnumerator()
    {
        return new Enumerator(_axes);
    }


    public bool HasAnyPoint(Predicate<ConnectionPointInstance> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        foreach (var nextAxis in _axes)
        {
            if (predicate(nextAxis.Begin) || predicate(nextAxis.End))
            {
                return true;
            }
        }

        return false;
    }


    public IEnumerable<ConnectionPointInstance> GetConnectionPointsWhere(Predicate<ConnectionPointInstance> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        foreach (var nextAxis in _axes)
        {
            if (predicate(nextAxis.Begin))
            {
                yield return nextAxis.Begin;
            }

            // A degenerate axis has Begin and End at the same position within Meter.Epsilon, so
            // End is skipped to avoid yielding that point twice; a fresh one-point axis, where
            // both fields hold the same instance, is the usual case.
            if (!nextAxis.IsDegenerate && predicate(nextAxis.End))
            {
                yield return nextAxis.End;
            }
        }
    }


    public static Builder CreateBuilder()
    {
        return new Builder();
    }


    public readonly partial struct Builder
    {
        private readonly List<AxisDataHolder> _axes;


        public Builder()
        {
            _axes = new List<AxisDataHolder>();
        }


        public void AddConnection(ConnectionPointInstance connection)
        {
            Guard.ThrowIf.Argument.IsNull(connection);

            foreach (var nextAxis in _axes)
            {
                // Once one axis matches, the method returns, so a point never joins two axes and
                // insertion order decides which axis takes it.
                if (nextAxis.Begin.Matrix.ArePointsAligned(connection.Matrix))
                {
                    // A point that lands on an existing end only flags that end and leaves the
                    // axis extent unchanged; any other aligned point goes to UpdateAxisEnds.
                    if (TryMarkBeginEndAsConnected(connection.Matrix, nextAxis))
                    {
                        return;
                    }

                    UpdateAxisEnds(nextAxis, connection);

                    return;
                }
            }

            // The new axis has this point as both Begin and End, so it stays degenerate until
            // extended.
            _axes.Add(new AxisDataHolder(connection));
        }


        public ConnectionPointsAxes BuildAxes()
        {
            return new ConnectionPointsAxes(_axes);
        }


        /// <summary>
        /// Returns true if either end matched. On a one-point axis both ends coincide, so a second
        /// point at that spot sets both IsBeginConnected and IsEndConnected. The holder is a class,
        /// so the flags are written into the list entry itself.
        /// </summary>
        private static bool TryMarkBeginEndAsConnected(TransformationMatrix transformationMatrix, AxisDataHolder axis)
        {
            var comingPosition = transformationMatrix.Translation;
            var beginPosition = axis.Begin.Position;
            var endPosition = axis.End.Position;

            var hasUpdatedBeginEnd = false;

            if (comingPosition.Equals(beginPosition, Meter.Epsilon))
            {
                hasUpdatedBeginEnd = true;
                axis.IsBeginConnected = true;
            }

            if (comingPosition.Equals(endPosition, Meter.Epsilon))
            {
                hasUpdatedBeginEnd = true;
                axis.IsEndConnected = true;
            }

            return hasUpdatedBeginEnd;
        }
    }


    public struct Enumerator
    {
        private List<AxisDataHolder>.Enumerator _enumerator;


        public Enumerator(List<AxisDataHolder> axes)
        {
            Guard.ThrowIf.Argument.IsNull(axes);

            _enumerator = axes.GetEnumerator();
        }


        public bool MoveNext()
        {
            return _enumerator.MoveNext();
        }


        public ConnectionPointsAxis Current
        {
            get
            {
                var current = _enumerator.Current;

                // A new ConnectionPointsAxis is built on every read; one flagged end is enough to
                // mark the whole axis Connected.
                return new ConnectionPointsAxis(
                    current.Begin,
                    current.End,
                    current.IsBeginConnected || current.IsEndConnected
                );
            }
        }
    }


    public sealed class AxisDataHolder
    {
        public readonly Vector3 Direction;

        public ConnectionPointInstance Begin;
        public ConnectionPointInstance End;

        public bool IsBeginConnected;
        public bool IsEndConnected;


        public AxisDataHolder(ConnectionPointInstance connectionPoint)
        {
            Guard.ThrowIf.Argument.IsNull(connectionPoint);

            Begin = connectionPoint;
            End = connectionPoint;
            IsBeginConnected = false;
            IsEndConnected = false;
            // Direction comes from the first point and is readonly, so later changes to the ends
            // leave it unchanged.
            Direction = Begin.Direction;
        }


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
}
