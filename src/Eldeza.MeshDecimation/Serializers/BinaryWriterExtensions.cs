/*
 * Writes meshes and detail-level lists as count-prefixed binary that BinaryReaderExtensions reads
 * back. Counts and face entries are written as Int32 and coordinates as doubles in meters.
 */
using System.IO;
using Eldeza.MeshDecimation.Serializers;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.MeshDecimation.Serializers;

internal static class BinaryWriterExtensions
{
    public static void WriteMesh(this BinaryWriter writer, Eldeza.Mesh.Mesh mesh)
    {
        Guard.ThrowIf.Argument.IsNull(writer);
        Guard.ThrowIf.Argument.IsNull(mesh);

        // The count goes first so the reader can size its list before reading the vertices.
        writer.Write(mesh.Vertices.Count);
        foreach(Position3D position in mesh.Vertices)
        {
            writer.WritePoint(position);
        }

        writer.Write(mesh.Faces.Count);
        foreach(int face in mesh.Faces)
        {
            writer.Write(face);
        }
    }

    private static void WritePoint(this BinaryWriter writer, Position3D position)
    {
        writer.WriteMeter(position.X);
        writer.WriteMeter(position.Y);
        writer.WriteMeter(position.Z);
    }

    private static void WriteMeter(this BinaryWriter writer, Meter meter)
    {
        writer.Write(ValueObjectsAccess.Meter.ValueInMeter(meter));
    }

    public static void WriteDetailLevelList(
        this BinaryWriter writer,
        ReadOnlyList<DetailLevel> detailLevels)
    {
        Guard.ThrowIf.Argument.IsNull(writer);
        // ReadOnlyList is a struct, so instead of a null check a default, uninitialized instance
        // is rejected here.
        Guard.ThrowIf.Argument.IsStructNotInitialized(detailLevels.IsValid, nameof(detailLevels));

        writer.Write(detailLevels.Count);
        foreach(DetailLevel item in detailLevels)
        {
            writer.WriteDetailLevel(item);
        }
    }

    private static void WriteDetailLevel(this BinaryWriter writer, DetailLevel level)
    {
        // The range is stored as an Int32 offset from PrecisionRange.MinRange and written before
        // the mesh, and the reader depends on that order.
        int precisionRangeDiff = level.PrecisionRange.DiffTo(PrecisionRange.MinRange);
        writer.Write(precisionRangeDiff);
        writer.WriteMesh(level.Mesh);
    }

}
