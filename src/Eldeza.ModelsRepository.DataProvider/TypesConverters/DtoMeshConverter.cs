/*
 * Stores a CompressedMesh as a DtoCompressedMesh built from its byte representation. On read, the
 * bytes are handed back to MeshCompressor.ToCompressedMesh, which rebuilds the mesh object.
 */
using Eldeza.MeshCompression;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoMeshConverter : DtoConverter<CompressedMesh, DtoCompressedMesh>
{
	/// <inheritdoc />
	public override DtoCompressedMesh ToDto(CompressedMesh mesh)
	{
		ThrowIf.Argument.IsNull(mesh);
		return new DtoCompressedMesh(mesh.ByteRepresentation);
	}

	/// <inheritdoc />
	public override CompressedMesh FromDto(DtoCompressedMesh dtoCompressedMesh)
	{
		ThrowIf.Argument.IsNull(dtoCompressedMesh);

		byte[] byteRepresentation = dtoCompressedMesh.ToByteRepresentation();

		// The extracted bytes are checked before decompression, so a DTO without bytes fails at
		// this guard rather than inside MeshCompressor.
		ThrowIf.Variable.IsNull(byteRepresentation);

		return MeshCompressor.ToCompressedMesh(byteRepresentation);
	}
}
