/*
 * Value type grouping the normals switch, their length multiplier and winding order.
 */
#nullable enable


namespace Eldeza.CadViewEntities.DebugDrawing;

public record struct NormalDrawingSettings(
    bool ShowNormals,
    double NormalMagnitudeMultiplier,
    WindingOrderForNormal WindingOrderForNormal);
