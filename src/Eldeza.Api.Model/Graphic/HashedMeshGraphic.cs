using System.Security.Cryptography;
using Eldeza.MeshCompression;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.Graphic;

/// <summary>
/// A compressed mesh with the hash of its bytes: two meshes with the same bytes are equal, so one
/// graphic product serves every part with the same mesh.
/// </summary>
public sealed class HashedMeshGraphic : IEquatable<HashedMeshGraphic>
{
    private static readonly CompressedMeshByteEqualityComparer MeshComparer = new();

    public HashedMeshGraphic(CompressedMesh mesh)
    {
        Guard.ThrowIf.Argument.IsNull(mesh);

        Mesh = mesh;
        Hash = Convert.ToHexString(SHA256.HashData(mesh.ByteRepresentation));
    }

    /// <summary>
    /// The compressed mesh.
    /// </summary>
    public CompressedMesh Mesh { get; }

    /// <summary>
    /// The hash of the compressed mesh's bytes, in hexadecimal.
    /// </summary>
    public string Hash { get; }

    /// <inheritdoc />
    public bool Equals(HashedMeshGraphic? other)
        => other is not null && Hash == other.Hash && MeshComparer.Equals(Mesh, other.Mesh);

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is HashedMeshGraphic other && Equals(other);

    /// <inheritdoc />
    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(Hash);
}
