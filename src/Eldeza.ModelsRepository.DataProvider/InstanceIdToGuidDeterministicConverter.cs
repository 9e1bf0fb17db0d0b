/*
 * Turns a product instance into a repeatable Guid: each object on its context path, then the
 * instance's own data object, becomes a fixed-size packed record, the raw bytes of all records are
 * hashed with SHA-1, and the first 16 hash bytes get version and variant bits. The Guid depends
 * only on each element's model id, object id and optional generated id, and on their order.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Eldeza.ModelsRepository.DataProvider;

internal static class InstanceIdToGuidDeterministicConverter
{
    private const int SHA1HashByteSize = 20;
    private const int GuidByteSize = 16;

    /// <summary>
    /// Pack = 1 keeps each record at exactly 37 bytes (16 + 16 + 1 + 4) with no padding, so the
    /// hashed bytes are just the field values.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private readonly struct RepositoryObjectIdDeterministicHashSource
    {
        private readonly Guid _modelId;
        private readonly Guid _objectId;
        private readonly bool _isGeneratedIdPresent;
        private readonly uint _generatedId;

        public RepositoryObjectIdDeterministicHashSource(Guid modelId, Guid objectId, uint? generatedId)
        {
            _modelId = modelId;
            _objectId = objectId;
            // A missing generated id is marked by the flag as well as a zero value, so null and 0
            // hash differently.
            if (generatedId.HasValue)
            {
                _isGeneratedIdPresent = true;
                _generatedId = generatedId.Value;
            }
            else
            {
                _isGeneratedIdPresent = false;
                _generatedId = 0;
            }
        }
    }

    /// <summary>
    /// Gives the same guid for the same product instance every time: a name-based (version 5)
    /// guid from the SHA-1 hash of the instance's path, top context first, its own object last.
    /// </summary>
    public static Guid ConvertToGuid(in ProductInstanceId productInstanceId)
    {
        InstanceId instanceId = productInstanceId.AsUntyped();
        ContextPath path = instanceId.ContextId.RootPathId;
        // One slot per path element plus one for the data object; a path of length 2 gives 3
        // records, or 111 bytes to hash.
        var hashSources = new RepositoryObjectIdDeterministicHashSource[path.Length + 1];
        int index = 0;

        foreach (RepositoryObjectId id in path.Forward())
        {
            hashSources[index++] = ToHashSource(id);
        }

        hashSources[index] = ToHashSource(instanceId.DataObjectId);

        Span<byte> hashBytes = stackalloc byte[SHA1HashByteSize];
        CalculateHash(hashSources, hashBytes);

        return CreateGuidFromHashBytes(hashBytes);
    }

    private static RepositoryObjectIdDeterministicHashSource ToHashSource(RepositoryObjectId id)
    {
        return new RepositoryObjectIdDeterministicHashSource(id.ModelId.ToGuid(),
                                                             id.Id.ToGuid(),
                                                             id.GeneratedId);
    }

    private static void CalculateHash(ReadOnlySpan<RepositoryObjectIdDeterministicHashSource> repositoryObjectIds, Span<byte> hashBytes)
    {
        using (var sha1 = SHA1.Create())
        {
            if (!sha1.TryComputeHash(MemoryMarshal.AsBytes(repositoryObjectIds), hashBytes, out int bytesWritten))
            {
                throw new InvalidOperationException("Invalid span size for SHA1 hash");
            }

            Guard.ThrowIf.Invariant.Failed(bytesWritten == SHA1HashByteSize);
        }
    }

    private static void SetVersionByte(Span<byte> guidBytes)
    {
        // Keeps the low nibble of byte 6 and sets its high nibble to 5.
        guidBytes[6] = (byte)((guidBytes[6] & 0x0F) | 0x50);
    }

    private static void SetVariantByte(Span<byte> guidBytes)
    {
        guidBytes[8] = (byte)((guidBytes[8] & 0x3F) | 0x80);
    }

    private static Guid CreateGuidFromHashBytes(ReadOnlySpan<byte> hashBytes)
    {
        Span<byte> guidBytes = stackalloc byte[GuidByteSize];
        // Only the first 16 of the 20 hash bytes are kept.
        hashBytes.Slice(0, GuidByteSize).CopyTo(guidBytes);

        SetVersionByte(guidBytes);
        SetVariantByte(guidBytes);

        return new Guid(guidBytes);
    }
}
