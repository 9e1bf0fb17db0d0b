/*
 * Pairs a 3D point with a direction vector to describe an axis line.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

internal readonly record struct TraceAxisLine(Position3D Position, Vector3 Direction);
