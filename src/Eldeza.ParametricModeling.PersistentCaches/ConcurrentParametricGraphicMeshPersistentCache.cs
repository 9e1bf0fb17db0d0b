/*
 * Persists the meshes computed for each parametric graphic in a concurrent FASTER key-value cache
 * whose log sits under the project directory. Each call first turns the graphic into its interned
 * key through the shared key cache, then reads or writes the FASTER store built once in the
 * constructor. The same key cache is handed to the key serializer, so keys read back from the log
 * are interned as well. Values carry a heap size estimate taken when they are wrapped.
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
internal sealed class ConcurrentParametricGraphicMeshPersistentCache
    : IConcurrentParametricGraphicMeshPersistentCache
{
    private const string SubDirectoryName = "ParametricGraphicMeshes";
    private const string LogFileName = "ParametricGraphicMeshesCache";

    private readonly IConcurrentFasterKVCache<ParametricGraphicFasterKey, ParametricGraphicMeshesFasterValue>
        _fasterCache;

    private readonly IConcurrentParametricGraphicFasterKeyCache _fasterKeyCache;

    public ConcurrentParametricGraphicMeshPersistentCache(
        IFactory<FasterKVCacheConfig<ParametricGraphicFasterKey, ParametricGraphicMeshesFasterValue>,
                IConcurrentFasterKVCache<ParametricGraphicFasterKey, ParametricGraphicMeshesFasterValue>>
            fasterCacheFactory
        , IAsyncLifetime lifetime
        , IProjectLocation projectLocation
        , IConcurrentParametricGraphicFasterKeyCache fasterKeyCache
    )
    {
        Guard.ThrowIf.Argument.IsNull(fasterCacheFactory);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(projectLocation);
        Guard.ThrowIf.Argument.IsNull(fasterKeyCache);
        // CreateConfig receives this same key cache, so lookups and deserialized keys intern into
        // one dictionary.
        _fasterKeyCache = fasterKeyCache;

        _fasterCache = fasterCacheFactory.Create(lifetime, CreateConfig(projectLocation, _fasterKeyCache));
    }

    public bool TryGetMeshes(
        ParametricGraphic parametricGraphic,
        [MaybeNullWhen(false)] out ParametricGraphicMeshes parametricGraphicMeshes
    )
    {
        Guard.ThrowIf.Argument.IsNull(parametricGraphic);

        // Even a miss interns the graphic's key, which then stays in the key cache.
        var fasterKey = _fasterKeyCache.GetOrCreate(parametricGraphic);

        if (_fasterCache.TryGetValue(fasterKey, out var value))
        {
            parametricGraphicMeshes = value.ParametricGraphicMeshes;
            return true;
        }

        parametricGraphicMeshes = null;
        return false;
    }

    public void SetMeshes(ParametricGraphic parametricGraphic, ParametricGraphicMeshes parametricGraphicMeshes)
    {
        Guard.ThrowIf.Argument.IsNull(parametricGraphic);
        Guard.ThrowIf.Argument.IsNull(parametricGraphicMeshes);

        var fasterKey = _fasterKeyCache.GetOrCreate(parametricGraphic);
        // Create walks every mesh to estimate heap size before the write, so this cost grows with
        // vertex and face counts.
        var fasterValue = ParametricGraphicMeshesFasterValue.Create(parametricGraphicMeshes);
        _fasterCache.Set(fasterKey, fasterValue);
    }

    private static FasterKVCacheConfig<ParametricGraphicFasterKey, ParametricGraphicMeshesFasterValue> CreateConfig(
        IProjectLocation projectLocation,
        IConcurrentParametricGraphicFasterKeyCache keyCache
    )
    {
        return new FasterKVCacheConfig<ParametricGraphicFasterKey, ParametricGraphicMeshesFasterValue>(
            LogFileDirectory: Path.Combine(projectLocation.Directory, "ParametricGraphic", SubDirectoryName),
            LogFileName: LogFileName,
            FasterBufferConfig: CreateBufferConfig(),
            KeySerializerFactory: () => new ParametricGraphicFasterKeySerializer(keyCache),
            ValueSerializerFactory: () => new ParametricGraphicMeshesFasterValueSerializer(),
            KeyEqualityComparer: new ParametricGraphicFasterKeyEqualityComparer()
        );
    }

    /// <summary>
    /// With 4 KB pages, the 64 MB buffer holds 64 * 1024 / 4 = 16384 pages.
    /// </summary>
    private static FasterKVCacheBufferConfig CreateBufferConfig()
    {
        // The heap budget is 128 MB, left only by more than 1 MB either way. This is twice the
        // properties cache's budget.
        return new FasterKVCacheBufferConfig(
            FasterInternalBufferSize: 64 * 1024 * 1024  // 64 MB
            , FasterInternalBufferPageSize: 4 * 1024  // 4 KB
            , HeapObjectsSizeLimit: 128 * 1024 * 1024  // 128 MB
            , HeapSizeLimitReachedEpsilon: 1 * 1024 * 1024);  // 1 MB
    }
}
