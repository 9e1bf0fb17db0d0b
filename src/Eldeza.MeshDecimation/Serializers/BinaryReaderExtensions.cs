/*
 * Reads meshes and detail-level lists back in the same field order that BinaryWriterExtensions
 * writes them. A mesh is an Int32 vertex count, three doubles per vertex, an Int32 face count and
 * one Int32 per face entry. Each detail level is an Int32 range offset followed by a mesh.
 */
using System.Collections.Generic;
using System.IO;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.MeshDecimation.Serializers;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.MeshDecimation.Serializers;

internal static class BinaryReaderExtensions
{
    public static Eldeza.Mesh.Mesh ReadMesh(this BinaryReader reader)
    {
        Guard.ThrowIf.Argument.IsNull(reader);

        // For example, 2 vertices and 3 face entries take 4 + 2×24 + 4 + 3×4 = 68 bytes. A
        // truncated stream makes BinaryReader throw EndOfStreamException.
        int vertexCount = reader.ReadInt32();
        // A negative count read from the stream makes the List constructor throw
        // ArgumentOutOfRangeException.
        var vertices = new List<Position3D>(vertexCount);
        for (int i = 0; i < vertexCount; i++)
        {
            vertices.Add(reader.ReadPoint());
        }

        int facesCount = reader.ReadInt32();
        var faces = new List<int>(facesCount);
        for (int i = 0; i < facesCount; i++)
        {
            faces.Add(reader.ReadInt32());
        }

        return new Eldeza.Mesh.Mesh(vertices, faces);
    }

    private static Position3D ReadPoint(this BinaryReader reader)
    {
        // C# evaluates arguments left to right, so the three meters are read as X, Y, Z, matching
        // the writer.
        return new Position3D(
            reader.ReadMeter(),
            reader.ReadMeter(),
            reader.ReadMeter());
    }

    private static Meter ReadMeter(this BinaryReader reader)
    {
        return ValueObjectsAccess.Meter.FromMeter(reader.ReadDouble());
    }

    public static ConstantList<DetailLevel> ReadDetailLevelList(this BinaryReader reader)
    {
        Guard.ThrowIf.Argument.IsNull(reader);

        int count = reader.ReadInt32();
        var builder = ConstantList.CreateBuilder<DetailLevel>(count);
        for(int i = 0; i < count; i++)
        {
            builder.Add(reader.ReadDetailLevel());
        }

        return builder.MoveToConstant();
    }

    private static DetailLevel ReadDetailLevel(this BinaryReader reader)
    {
        // The offset must be read before the mesh because it precedes the mesh in the stream;
        // adding it to PrecisionRange.MinRange rebuilds the range.
        int precisionRangeDiff = reader.ReadInt32();
        return new DetailLevel(
            reader.ReadMesh(),
            PrecisionRange.MinRange.Add(precisionRangeDiff));
    }
}
