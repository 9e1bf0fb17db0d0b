namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// The rectangle of the viewport a scene was taken in: its lower left (<see cref="MinX"/>, <see cref="MinY"/>) and upper
/// right (<see cref="MaxX"/>, <see cref="MaxY"/>) corners, in the scene's coordinates (meters).
/// </summary>
public sealed record SceneViewport(float MinX, float MinY, float MaxX, float MaxY);
