using Eldeza.Mesh;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshDrawingOptimization;

/// <summary>
/// Moves imported shells into their own coordinates.
/// </summary>
public static class ShellEntitiesTranslator
{
    /// <summary>
    /// Each shell with its mesh moved so that the least corner of its box stands at the origin, and that move taken
    /// back by its transformation, so the shell stands where it stood. A shell without vertices is kept as it is.
    /// </summary>
    public static IReadOnlyList<TransformedShellEntity> Translate(IReadOnlyList<TransformedShellEntity> entities)
    {
        Guard.ThrowIf.Argument.IsNull(entities);

        return entities.Select(Translate).ToList();
    }

    private static TransformedShellEntity Translate(TransformedShellEntity entity)
    {
        var mesh = entity.Entity.Mesh;
        if (mesh.Vertices.Count == 0)
        {
            return entity;
        }

        var meter = ValueObjectsAccess.Meter;
        var minX = mesh.Vertices.Min(vertex => meter.ValueInMeter(vertex.X));
        var minY = mesh.Vertices.Min(vertex => meter.ValueInMeter(vertex.Y));
        var minZ = mesh.Vertices.Min(vertex => meter.ValueInMeter(vertex.Z));
        var moved = mesh with
        {
            Vertices = mesh.Vertices.Select(vertex => new Position3D(
                meter.FromMeter(meter.ValueInMeter(vertex.X) - minX),
                meter.FromMeter(meter.ValueInMeter(vertex.Y) - minY),
                meter.FromMeter(meter.ValueInMeter(vertex.Z) - minZ))).ToList()
        };
        var translation = new TransformationMatrix(new Position3D(meter.FromMeter(minX), meter.FromMeter(minY), meter.FromMeter(minZ)),
            new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));
        return new TransformedShellEntity(entity.Entity with { Mesh = moved }, entity.Transformation * translation);
    }
}
