using Eldeza.GraphicPrimitives.DTO;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Mesh;

/// <summary>
/// Turns the model's meshes and placements (metres) into the geometry the IFC helper takes (millimetres), the
/// reverse of <see cref="TransformedGraphicViewDataTransferObjectExtensions"/>.
/// </summary>
public static class GraphicDataTransferObjectConversions
{
    extension(TransformationDataTransferObject)
    {
        /// <summary>
        /// The placement's origin in millimetres, its axes as they are.
        /// </summary>
        public static TransformationDataTransferObject FromTransformation(TransformationMatrix transformation)
        {
            ThrowIf.Argument.IsNull(transformation);

            return new TransformationDataTransferObject(ToMillimeters(transformation.Translation), ToDto(transformation.XAxis),
                ToDto(transformation.YAxis), ToDto(transformation.ZAxis));
        }
    }

    extension(MeshDataTransferObject)
    {
        /// <summary>
        /// The mesh's vertices in millimetres, its faces (triangle indices) as they are.
        /// </summary>
        public static MeshDataTransferObject FromMesh(Mesh mesh)
        {
            ThrowIf.Argument.IsNull(mesh);

            return new MeshDataTransferObject(mesh.Vertices.Select(ToMillimeters).ToArray(), mesh.Faces.ToArray());
        }
    }

    extension(Position3DDataTransferObject)
    {
        /// <summary>
        /// The position in millimetres.
        /// </summary>
        public static Position3DDataTransferObject FromPosition(Position3D position) => ToMillimeters(position);
    }

    private static Position3DDataTransferObject ToMillimeters(Position3D position) =>
        new(position.X.Value * 1000d, position.Y.Value * 1000d, position.Z.Value * 1000d);

    private static Position3DDataTransferObject ToDto(Vector3 direction) => new(direction.X, direction.Y, direction.Z);
}
