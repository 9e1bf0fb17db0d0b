/*
 * Grip traits for rooms as a single instance with fixed values. Edges use colour (125, 125, 125)
 * and the shell uses (255, 200, 0), both by colour. The line weight is thin and by layer. Every
 * property returns the same static value.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

public sealed class RoomGripDataTraits : IGripDataTraits
{
    private static readonly Color RoomEdgeColor = new(125, 125, 125, ColorMode.ByColor);
    private static readonly Color RoomShellColor = new(255, 200, 0, ColorMode.ByColor);
    private static readonly LineWeight RoomLineWeight = new(LineWeightValue.Thin005, LineWeightMode.ByLayer);

    public static readonly RoomGripDataTraits Instance = new();

    private RoomGripDataTraits() { }

    public Color EdgeColor => RoomEdgeColor;

    public Color ShellColor => RoomShellColor;

    public LineWeight LineWeight => RoomLineWeight;
}
