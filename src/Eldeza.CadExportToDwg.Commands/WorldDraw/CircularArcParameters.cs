/*
 * Holds the center, plane normal, radius and start and end angles of a circular arc.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw;
internal readonly record struct CircularArcParameters(
    Position3D Center,
    Vector3 Normal,
    Length Radius,
    Angle StartAngle,
    Angle EndAngle
);
