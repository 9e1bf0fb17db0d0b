/*
 * Writes mesh values to the FASTER log as plain counts, coordinates in meters and face indices,
 * and reads them back in the same order. The layout is a 4-byte mesh count, then for each mesh a
 * 4-byte vertex count, three 8-byte doubles per vertex, a 4-byte face count and one 4-byte int per
 * face entry. One mesh with 3 vertices and 3 face entries takes 4 + 4 + 72 + 4 + 12 = 96 bytes.
 */
using Eldeza.ParametricModeling.DataDefinition;
using FASTER.core;
using Prisarix.Utilities;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ParametricModeling.PersistentCaches;

internal sealed class ParametricGraphicMeshesFasterValueSerializer
    : BinaryObjectSerializer<ParametricGraphicMeshesFasterValue>
{
    public override void Serialize(ref ParametricGraphicMeshesFasterValue obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);

        var meshes = obj.ParametricGraphicMeshes.Meshes;
        writer.Write(meshes.Count);
        foreach (var mesh in meshes)
        {
            writer.Write(mesh.Vertices.Count);
            foreach (var position in mesh.Vertices.ToReadOnly())
            {
                // Coordinates are stored as plain meter values, so the stored numbers do not
                // depend on how a Length holds its value in memory.
                writer.Write(ValueObjectsAccess.Meter.ValueInMeter(position.X));
                writer.Write(ValueObjectsAccess.Meter.ValueInMeter(position.Y));
                writer.Write(ValueObjectsAccess.Meter.ValueInMeter(position.Z));
            }

            writer.Write(mesh.Faces.Count);
            foreach (var face in mesh.Faces.ToReadOnly())
            {
                writer.Write(face);
            }
        }
    }

    public override void Deserialize(out ParametricGraphicMeshesFasterValue obj)
    {
        var meshesCount = reader.ReadInt32();
        var meshesBuilder = ConstantList.CreateBuilder<Eldeza.Mesh.Mesh>(meshesCount);
        for (var i = 0; i < meshesCount; i++)
        {
            var vertexCount = reader.ReadInt32();
            var vertices = new Position3D[vertexCount];
            for (var j = 0; j < vertexCount; j++)
            {
                var x = reader.ReadDouble();
                var y = reader.ReadDouble();
                var z = reader.ReadDouble();
                vertices[j] = new Position3D(
                    ValueObjectsAccess.Meter.FromMeter(x),
                    ValueObjectsAccess.Meter.FromMeter(y),
                    ValueObjectsAccess.Meter.FromMeter(z));
            }

            var faceCount = reader.ReadInt32();
            var faces = new int[faceCount];
            for (var j = 0; j < faceCount; j++)
            {
                faces[j] = reader.ReadInt32();
            }

            meshesBuilder.Add(new Eldeza.Mesh.Mesh(vertices, faces));
        }

        // Going through Create recomputes the heap size estimate for the rebuilt meshes rather
        // than reading it from the log.
        obj = ParametricGraphicMeshesFasterValue.Create(new ParametricGraphicMeshes(meshesBuilder.MoveToConstant()));
    }
}
