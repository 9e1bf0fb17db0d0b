/*
 * Serializable holder for an already-compressed mesh kept as a public byte array;
 * ToByteRepresentation returns that same array, not a copy.
 */
using System;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoCompressedMesh
{
    public DtoCompressedMesh()
    {
    }

    public DtoCompressedMesh(byte[] compressedMesh)
    {
        Guard.ThrowIf.Argument.IsNull(compressedMesh);
        CompressedMesh = compressedMesh;
    }

    public byte[] CompressedMesh;

    public byte[] ToByteRepresentation()
    {
         return CompressedMesh;
    }
}
