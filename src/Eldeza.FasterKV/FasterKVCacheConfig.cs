/*
 * Immutable settings records used to construct the cache.
 */
using FASTER.core;

namespace Eldeza.FasterKV;

/// <summary>
/// The first two sizes set FASTER's in-memory log and page size; the last two feed the heap-size
/// tracker, whose constructor requires the limit to be at least epsilon.
/// </summary>
public readonly record struct FasterKVCacheBufferConfig(
    long FasterInternalBufferSize,
    long FasterInternalBufferPageSize,
    long HeapObjectsSizeLimit,
    long HeapSizeLimitReachedEpsilon);

/// <summary>
/// LogFileName is the base name for the .log and .object.log files, and each serializer factory
/// runs once per thread through ThreadLocal.
/// </summary>
public sealed record FasterKVCacheConfig<TFasterKey, TFasterValue>(
    string LogFileDirectory,
    string LogFileName,
    FasterKVCacheBufferConfig FasterBufferConfig,
    Func<BinaryObjectSerializer<TFasterKey>> KeySerializerFactory,
    Func<BinaryObjectSerializer<TFasterValue>> ValueSerializerFactory,
    IFasterEqualityComparer<TFasterKey> KeyEqualityComparer)
    where TFasterKey : class, IFasterKey
    where TFasterValue : class, IFasterValue;
