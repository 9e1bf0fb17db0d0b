using Eldeza.Mesh;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using CadPrimitives = Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// Provides method converting mesh from nexus to <see cref="Mesh.Mesh"/>.
/// </summary>
public static class MeshConverter
{
    /// <summary>
    /// Converts <see cref="CadPrimitives.Mesh"/> to <see cref="Mesh.Mesh"/>.
    /// </summary>
    /// <param name="mesh">The nexus mesh.</param>
    /// <returns>A <see cref="TransformedShellEntity"/> instance.</returns>
    public static TransformedShellEntity Convert(CadPrimitives.Mesh mesh)
    {
        // Stored coordinates are in millimeters and become meters, so a vertex at X = 1500 ends up
        // at 1.5 m.
        Guard.ThrowIf.Argument.IsNull(mesh);

        // The shell is placed with the identity matrix, so its vertices are taken as already in
        // their final position.
        return new TransformedShellEntity(new ShellEntity(ToMesh(mesh), ToColor(mesh.Color, mesh.Transparency)),
            TransformationMatrix.Identity);
    }

    private static Mesh.Mesh ToMesh(CadPrimitives.Mesh mesh) =>
        new(mesh.Vertices.Select(v => new Position3D(ValueObjectsAccess.Meter.FromMillimeter(v.X),
            ValueObjectsAccess.Meter.FromMillimeter(v.Y), ValueObjectsAccess.Meter.FromMillimeter(v.Z))).ToList(),
            mesh.Faces);

    /// <summary>
    /// Alpha comes from the mesh transparency, not the color, and the last flag is true only for
    /// ACI color mode.
    /// </summary>
    private static CommonValueObjects.Color ToColor(CadPrimitives.Color color, CadPrimitives.Transparency meshTransparency) =>
        CommonValueObjects.Color.FromSRgb(color.R, color.G, color.B, meshTransparency.Alpha,
            color.Mode == CadPrimitives.ColorMode.ByAci);
}
