/*
 * Pairs one compressed mesh with the color and transformation matrix used to place it. All three
 * are required non-null at construction and cannot change afterwards.
 */
using Eldeza.CommonValueObjects;
using Eldeza.MeshCompression;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo;

internal sealed class IfcGraphicShellInfo
{
    public IfcGraphicShellInfo(CompressedMesh mesh, Color color, TransformationMatrix transformation)
    {
        Guard.ThrowIf.Argument.IsNull(mesh);
        Guard.ThrowIf.Argument.IsNull(color);
        Guard.ThrowIf.Argument.IsNull(transformation);

        Mesh = mesh;
        Color = color;
        Transformation = transformation;
    }

    public CompressedMesh Mesh { get; }
    public Color Color { get; }
    public TransformationMatrix Transformation { get; }
}
