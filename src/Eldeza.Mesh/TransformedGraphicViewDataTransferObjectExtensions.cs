/*
 * Converts an imported graphic view from its transfer form into model shells. Positions, meaning
 * vertices and transformation origins, are turned from millimetres into metres, while axis
 * directions are copied unchanged. The main loop converts each shell's mesh only once per transfer
 * mesh instance, then pairs it with the shell's colour and converted transformation. The
 * single-shell extension class reuses ToPosition3D, so both paths scale vertices the same way.
 */
using Eldeza.GraphicPrimitives.DTO;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Mesh;

/// <summary>
/// Turns the geometry the IFC helper sends (millimetres) into the model's shells (metres).
/// </summary>
public static class TransformedGraphicViewDataTransferObjectExtensions
{
    /// <summary>
    /// A mesh that several shells share in the transfer object stays one mesh shared by their
    /// entities.
    /// </summary>
    public static TransformedGraphicView ToTransformedGraphicView(this TransformedGraphicViewDataTransferObject graphicView)
    {
        ThrowIf.Argument.IsNull(graphicView, nameof(graphicView));

        // Keyed by reference, not by content. Two distinct transfer meshes with equal vertices
        // still become two Mesh objects, while one instance listed by several shells becomes one
        // shared Mesh.
        var meshes = new Dictionary<MeshDataTransferObject, Mesh>(ReferenceEqualityComparer.Instance);
        // Output keeps the shells' order, one entity per index. A view with no shells gives a new
        // empty view, not the Empty instance.
        var entities = new TransformedShellEntity[graphicView.Shells.Count];

        for (var index = 0; index < entities.Length; index++)
        {
            var shell = graphicView.Shells[index];

            if (!meshes.TryGetValue(shell.Shell.Mesh, out var mesh))
            {
                // Vertices are scaled to metres and face indices are copied as they stand, so they
                // still point into the same vertex order.
                mesh = new Mesh(shell.Shell.Mesh.Vertices.Select(ToPosition3D).ToArray(), shell.Shell.Mesh.Faces.ToArray());
                meshes.Add(shell.Shell.Mesh, mesh);
            }

            // Every shell gets its own entity and transformation even when its mesh came from the
            // cache.
            entities[index] = new TransformedShellEntity(new ShellEntity(mesh, shell.Shell.Color), ToTransformation(shell.Transformation));
        }

        return new TransformedGraphicView(entities);
    }

    public static TransformationMatrix ToTransformation(this TransformationDataTransferObject transformation) =>
        new(ToPosition3D(transformation.Position), ToVector3(transformation.XAxis), ToVector3(transformation.YAxis), ToVector3(transformation.ZAxis));

    /// <summary>
    /// Each coordinate is scaled on its own. For example, (2500, 0, -300) mm becomes (2.5, 0, -0.3)
    /// m.
    /// </summary>
    internal static Position3D ToPosition3D(Position3DDataTransferObject position) =>
        new(FromMillimeter(position.X), FromMillimeter(position.Y), FromMillimeter(position.Z));

    /// <summary>
    /// 1 m is 1000 mm, so 1500 mm gives 1.5 m.
    /// </summary>
    private static Prisarix.Common.InternationalSystemOfUnits.Meter FromMillimeter(double millimeters) =>
        ValueObjectsAccess.Meter.FromMeter(millimeters / 1000d);

    /// <summary>
    /// Axes are directions, so no unit scaling applies here.
    /// </summary>
    private static Vector3 ToVector3(Position3DDataTransferObject direction) => new(direction.X, direction.Y, direction.Z);
}
