/*
 * Builds two comparer providers. The write set adds a tolerant transformation matrix comparer and
 * the identity set does not, so there matrices fall to the provider's general rules; both register
 * the same compressed mesh and byte array comparers.
 */
using Eldeza.MeshCompression;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal static class ExchangeValueComparers
{
    public static IExchangeValueComparerProvider CreateWriteComparers()
    {
        return new ExchangeValueComparerProvider(
            new TransformationMatrixToleranceComparer(),
            CreateCompressedMeshComparer(),
            new ByteArrayExchangeComparer());
    }

    public static IExchangeValueComparerProvider CreateIdentityComparers()
    {
        return new ExchangeValueComparerProvider(
            CreateCompressedMeshComparer(),
            new ByteArrayExchangeComparer());
    }

    // Compressed meshes are compared byte by byte.
    private static IExchangeValueComparer CreateCompressedMeshComparer()
    {
        return new ValueEqualityExchangeComparer<CompressedMesh>(new CompressedMeshByteEqualityComparer());
    }
}
