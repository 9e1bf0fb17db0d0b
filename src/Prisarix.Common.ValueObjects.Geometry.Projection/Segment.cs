using System.Numerics;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// A visible piece of a mesh edge, in scene coordinates, with the id of the mesh it belongs to.
/// </summary>
public readonly record struct Segment(Vector3 Start, Vector3 End, int MeshId);
