using JetBrains.Annotations;

using MeshData = Eldeza.Mesh.Mesh;

namespace Eldeza.MeshCompression;

/// <summary>
/// Сетка, хранимая в сжатом виде; сама сетка распаковывается при первом чтении.
/// </summary>
[PublicAPI]
public sealed class CompressedMesh
{
    private readonly Lazy<MeshData> _mesh;

    internal CompressedMesh(byte[] byteRepresentation)
    {
        ByteRepresentation = byteRepresentation;
        _mesh = new Lazy<MeshData>(() => MeshCompressor.ToMesh(byteRepresentation));
    }

    /// <summary>
    /// Сжатое представление сетки.
    /// </summary>
    public byte[] ByteRepresentation { get; }

    /// <summary>
    /// Распакованная сетка.
    /// </summary>
    public MeshData Mesh => _mesh.Value;
}
