using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Writes a scene as a zip archive holding one JSON entry, <see cref="SceneEntryName"/>: the viewport's corners
/// (<c>viewport</c>: <c>minX</c>, <c>minY</c>, <c>maxX</c>, <c>maxY</c>) and the meshes (<c>meshes</c>: each its <c>id</c>,
/// its <c>vertices</c> as flat x, y, z triples and its triangles' <c>indices</c>).
/// </summary>
public sealed class SceneSerializer : ISceneSerializer
{
    /// <summary>
    /// The archive's entry holding the scene.
    /// </summary>
    public const string SceneEntryName = "scene.json";

    /// <inheritdoc />
    public void Serialize(Scene scene, SceneViewport viewport, Stream destination)
    {
        Guard.ThrowIf.Argument.IsNull(scene);
        Guard.ThrowIf.Argument.IsNull(viewport);
        Guard.ThrowIf.Argument.IsNull(destination);

        using var archive = new ZipArchive(destination, ZipArchiveMode.Create, leaveOpen: true);
        using var entry = archive.CreateEntry(SceneEntryName, CompressionLevel.Optimal).Open();
        using var writer = new Utf8JsonWriter(entry);

        writer.WriteStartObject();
        writer.WriteStartObject("viewport");
        writer.WriteNumber("minX", viewport.MinX);
        writer.WriteNumber("minY", viewport.MinY);
        writer.WriteNumber("maxX", viewport.MaxX);
        writer.WriteNumber("maxY", viewport.MaxY);
        writer.WriteEndObject();
        writer.WriteStartArray("meshes");
        foreach (var mesh in scene.Meshes)
        {
            WriteMesh(writer, mesh);
        }

        writer.WriteEndArray();
        writer.WriteEndObject();
    }

    private static void WriteMesh(Utf8JsonWriter writer, Mesh mesh)
    {
        writer.WriteStartObject();
        writer.WriteNumber("id", mesh.Id);
        writer.WriteStartArray("vertices");
        foreach (var vertex in mesh.Vertices)
        {
            writer.WriteNumberValue(vertex.X);
            writer.WriteNumberValue(vertex.Y);
            writer.WriteNumberValue(vertex.Z);
        }

        writer.WriteEndArray();
        writer.WriteStartArray("indices");
        foreach (var index in mesh.Indices)
        {
            writer.WriteNumberValue(index);
        }

        writer.WriteEndArray();
        writer.WriteEndObject();
    }
}
