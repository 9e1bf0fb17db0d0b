using Eldeza.CommonValueObjects;

namespace Eldeza.Mesh;

/// <summary>
/// A mesh with its colour.
/// </summary>
public sealed record ShellEntity(Mesh Mesh, Color Color);
