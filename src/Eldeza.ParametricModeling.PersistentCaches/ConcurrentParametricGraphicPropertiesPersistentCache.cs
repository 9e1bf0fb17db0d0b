/*
 * Persists the computed properties of each parametric graphic in its own concurrent FASTER
 * key-value cache. It is laid out like the mesh store but uses a different subdirectory and log
 * file. Lookups and writes intern the graphic into a key through the shared key cache, then call
 * the FASTER store built in the constructor. The key serializer also interns through that cache,
 * so a key read from disk and a key built from a live graphic resolve to the same object when the
 * graphics are equal.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Container;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.FasterKV;
using Eldeza.ParametricModeling.DataDefinition;
using FASTER.core;
using Prisarix.Utilities;

namespace Eldeza.ParametricModeling.PersistentCaches;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentParametricGraphicPropertiesPersistentCache
    : IConcurrentParametricGraphicPropertiesPersistentCache
{
    /// <summary>
    /// This folder and log name differ from the mesh store's, so the two logs write to different
    /// files.
    /// </summary>
    private const string SubDirectoryName = "ParametricGraphicDataV2";
    private const string LogFileName = "ParametricGraphicCache";

    private readonly IConcurrentFasterKVCache<ParametricGraphicFasterKey, ParametricGraphicPropertiesFasterValue>
        _fasterCache;

    private readonly IConcurrentParametricGraphicFasterKeyCache _fasterKeyCache;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ConcurrentParametricGraphicPropertiesPersistentCache" /> class.
    /// </summary>
    /// <param name="lifetime"> The pool lifetime. </param>
    /// <param name="cacheFactory"> The FASTER cache factory. </param>
    /// <param name="projectLocation"> The project location. </param>
    /// <param name="fasterKeyCache"> The FASTER key cache. </param>
    public ConcurrentParametricGraphicPropertiesPersistentCache(
        IAsyncLifetime lifetime
        , IFactory<FasterKVCacheConfig<ParametricGraphicFasterKey, ParametricGraphicPropertiesFasterValue>,
                IConcurrentFasterKVCache<ParametricGraphicFasterKey, ParametricGraphicPropertiesFasterValue>>
            cacheFactory
        , IProjectLocation projectLocation
        , IConcurrentParametricGraphicFasterKeyCache fasterKeyCache
    )
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(cacheFactory);
        Guard.ThrowIf.Argument.IsNull(projectLocation);
        Guard.ThrowIf.Argument.IsNull(fasterKeyCache);

        _fasterKeyCache = fasterKeyCache;
        // The key cache is passed into the config so that the key serializer created later interns
        // deserialized keys into it.
        _fasterCache = cacheFactory.Create(lifetime, CreateConfig(projectLocation, _fasterKeyCache));
    }

    public bool TryGetValue(ParametricGraphic key, [MaybeNullWhen(false)] out ParametricGraphicProperties value)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        // The key is interned whether or not the lookup hits.
        var fasterKey = _fasterKeyCache.GetOrCreate(key);

        if (_fasterCache.TryGetValue(fasterKey, out var fasterValue))
        {
            // The stored properties object is returned as is; on a miss the out value is null.
            value = fasterValue.Properties;
            return true;
        }

        value = null;
        return false;
    }

    public void Add(ParametricGraphic key, ParametricGraphicProperties value)
    {
        Guard.ThrowIf.Argument.IsNull(key);
        Guard.ThrowIf.Argument.IsNull(value);

        var fasterKey = _fasterKeyCache.GetOrCreate(key);

        // Wrapping computes the properties' heap size estimate once, before the write.
        var fasterValue = ParametricGraphicPropertiesFasterValue.Create(value);

        // Add does not check for an existing entry; it forwards to Set, as SetMeshes does in the
        // mesh store.
        _fasterCache.Set(fasterKey, fasterValue);
    }

    private static FasterKVCacheConfig<ParametricGraphicFasterKey, ParametricGraphicPropertiesFasterValue> CreateConfig(
        IProjectLocation projectLocation,
        IConcurrentParametricGraphicFasterKeyCache keyCache
    )
    {
        return new FasterKVCacheConfig<ParametricGraphicFasterKey, ParametricGraphicPropertiesFasterValue>(
            LogFileDirectory: Path.Combine(projectLocation.Directory, "ParametricGraphic", SubDirectoryName),
            LogFileName: LogFileName,
            FasterBufferConfig: CreateBufferConfig(),
            KeySerializerFactory: () => new ParametricGraphicFasterKeySerializer(keyCache),
            ValueSerializerFactory: () => new ParametricGraphicPropertiesFasterValueSerializer(),
            KeyEqualityComparer: new ParametricGraphicFasterKeyEqualityComparer()
        );
    }

    private static FasterKVCacheBufferConfig CreateBufferConfig()
    {
        // Heap budget of 64 MB with 512 KB either way, half the mesh store's figures. A 64 MB
        // buffer is used for both stores.
        return new FasterKVCacheBufferConfig(
            FasterInternalBufferSize: 64 * 1024 * 1024  // 64 MB
            , FasterInternalBufferPageSize: 4 * 1024  // 4 KB
            , HeapObjectsSizeLimit: 64 * 1024 * 1024  // 64 MB
            , HeapSizeLimitReachedEpsilon: 512 * 1024); // 512 KB
    }
}
