/*
 * Bundles a mesh and its colour into one serializable shell that placed shells refer to.
 */
using Eldeza.CommonValueObjects;

using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.GraphicPrimitives.DTO;

/// <summary>
/// A mesh with its colour.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class ShellEntityDataTransferObject
{
    public ShellEntityDataTransferObject(MeshDataTransferObject mesh, Color color)
    {
        // Checked before any assignment, so a constructed shell never holds a null mesh.
        ThrowIf.Argument.IsNull(mesh);
        ThrowIf.Argument.IsNull(color);

        Mesh = mesh;
        Color = color;
    }

    public MeshDataTransferObject Mesh { get; }

    public Color Color { get; }
}
