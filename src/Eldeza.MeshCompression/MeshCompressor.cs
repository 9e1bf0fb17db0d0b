/*
 * Packs a mesh into Deflate-compressed bytes and reads it back. The stream holds the vertex count
 * and the face index count as Int32, then X, Y and Z in metres as doubles for each vertex, then
 * each face index as Int32. ToMesh must read in exactly that order. CompressedMesh calls ToMesh
 * lazily, so a byte array passed to the byte overload is decompressed only when its Mesh is first
 * read.
 */
using System.IO.Compression;

using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

using MeshData = Eldeza.Mesh.Mesh;

namespace Eldeza.MeshCompression;

/// <summary>
/// Сжимает сетку в байты и распаковывает её обратно: число вершин, число индексов граней,
/// координаты вершин в метрах и индексы граней, сжатые алгоритмом Deflate.
/// </summary>
public static class MeshCompressor
{
    /// <summary>
    /// Сжимает сетку.
    /// </summary>
    public static CompressedMesh ToCompressedMesh(MeshData mesh)
    {
        Guard.ThrowIf.Argument.IsNull(mesh);

        using var bytes = new MemoryStream();
        // The inner block disposes the writer, which closes the Deflate stream and flushes its
        // last block before ToArray runs. Without that step the bytes would be incomplete; ToArray
        // still works on the closed MemoryStream.
        using (var writer = new BinaryWriter(new DeflateStream(bytes, CompressionLevel.Optimal)))
        {
            writer.Write(mesh.Vertices.Count);
            // Faces.Count counts indices, not triangles. For 3 vertices and 3 indices the
            // uncompressed stream is 8 + 3·24 + 3·4 = 92 bytes.
            writer.Write(mesh.Faces.Count);
            foreach (Position3D vertex in mesh.Vertices)
            {
                writer.Write(ValueObjectsAccess.Meter.ValueInMeter(vertex.X));
                writer.Write(ValueObjectsAccess.Meter.ValueInMeter(vertex.Y));
                writer.Write(ValueObjectsAccess.Meter.ValueInMeter(vertex.Z));
            }

            foreach (int index in mesh.Faces)
            {
                writer.Write(index);
            }
        }

        return new CompressedMesh(bytes.ToArray());
    }

    /// <summary>
    /// Восстанавливает сжатую сетку из её байтового представления.
    /// </summary>
    public static CompressedMesh ToCompressedMesh(byte[] byteRepresentation)
    {
        // No decoding happens here; bad bytes fail only on the first Mesh read.
        Guard.ThrowIf.Argument.IsNull(byteRepresentation);

        return new CompressedMesh(byteRepresentation);
    }

    /// <summary>
    /// Распаковывает сетку из байтового представления.
    /// </summary>
    internal static MeshData ToMesh(byte[] byteRepresentation)
    {
        using var reader = new BinaryReader(new DeflateStream(new MemoryStream(byteRepresentation), CompressionMode.Decompress));
        // Both counts come first so the arrays can be sized before any data is read.
        var vertices = new Position3D[reader.ReadInt32()];
        var faces = new int[reader.ReadInt32()];
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] = new Position3D(
                ValueObjectsAccess.Meter.FromMeter(reader.ReadDouble()),
                ValueObjectsAccess.Meter.FromMeter(reader.ReadDouble()),
                ValueObjectsAccess.Meter.FromMeter(reader.ReadDouble()));
        }

        // Indices follow all vertices, matching the write order.
        for (int i = 0; i < faces.Length; i++)
        {
            faces[i] = reader.ReadInt32();
        }

        return new MeshData(vertices, faces);
    }
}
