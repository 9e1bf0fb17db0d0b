/*
 * Immutable point with a kind and a 3D position, created only through the static factories:
 * equipment points carry a connection tag, and surface incut points carry none.
 */
using Prisarix.Common.ValueObjects.Common;
using EE = Eldeza.EquipmentConnectionPoints;

namespace Eldeza.ConnectionTree;

public sealed class ConnectionPoint : IConnectionPoint
{
    public ConnectionPointKind Kind { get; }
    public Position3D Position { get; }

    private ConnectionPoint(ConnectionPointKind kind, Position3D position)
    {
        Kind = kind;
        Position = position;
    }

	public static ConnectionPoint Equipment(HVAC.ValueObjects.ConnectionPointTag tag, Position3D position)
        => new(ConnectionPointKind.Equipment(tag), position);

	/// <summary>
	/// Takes the tag and position from a provider's equipment connection point.
	/// </summary>
	public static ConnectionPoint Equipment(EE.EquipmentConnectionPoint point)
		=> Equipment(point.Tag, point.Position);

    public static ConnectionPoint SurfaceIncut(Position3D position)
        => new(ConnectionPointKind.SurfaceIncut, position);
}
