namespace Eldeza.Geometry.Room;

/// <summary>
/// Тело комнаты: пол/потолок/стены
/// </summary>
public sealed record RoomBody(
  Eldeza.Mesh.Mesh Walls,
  Eldeza.Mesh.Mesh Ceiling,
  Eldeza.Mesh.Mesh Floor
);
