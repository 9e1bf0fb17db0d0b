/*
 * Base for fragment providers that read a product instance fragment out of a concurrent data cache
 * and turn the cached object into the requested fragment type. A caller first uses AsSupported to
 * get a typed view of a provider for a fragment type, then asks it to provide, preload or enrich
 * with that fragment for a given instance id. The one-type subclass below covers the case where
 * the cached object already is the fragment.
 */
#nullable enable
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.BasicData.Common.Attributes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer;

internal abstract class ConcurrentProductInstanceFragmentProvider<TFragment, TCachedData> : IConcurrentProductInstanceFragmentProvider, IConcurrentProductInstanceFragmentProvider<TFragment>
    where TFragment : class
    where TCachedData : class, IProductInstanceFragment
{
    private readonly IConcurrentDataCacheWithCreation<TCachedData> _cache;

    protected ConcurrentProductInstanceFragmentProvider(IConcurrentDataCacheWithCreation<TCachedData> cache)
    {
        Guard.ThrowIf.Argument.IsNull(cache);
        _cache = cache;
    }

    public bool AsSupported<TData>([MaybeNullWhen(false)] out IConcurrentProductInstanceFragmentProvider<TData> provider)
        where TData : class
    {
        // Support is decided by this provider's runtime type: a provider built with TFragment set
        // to IProductOfProductInstance answers true for AsSupported<IProductOfProductInstance>()
        // and false for an unrelated type.
        if (this is IConcurrentProductInstanceFragmentProvider<TData> supported)
        {
            provider = supported;
            return true;
        }

        provider = null;
        return false;
    }

    public bool TryProvide(ProductInstanceId id, [MaybeNullWhen(false)] out TFragment fragment)
    {
        // The entry is fetched or created for the untyped id; if it holds no data yet, no fragment
        // is returned and Convert is not called.
        if (!_cache.GetOrAddDataCacheEntry(id.AsUntyped()).TryGetData(out var product))
        {
            fragment = null;
            return false;
        }

        fragment = Convert(product);
        return true;
    }

    public void EnsureLoaded(ProductInstanceId id)
    {
        // Only gets or creates the cache entry and discards it, so later TryProvide calls find it
        // already present.
        _ = _cache.GetOrAddDataCacheEntry(id.AsUntyped());
    }

    public bool TryEnrich(ProductInstanceId id,
                          IProductInstanceData productInstanceData,
                          [MaybeNullWhen(false)] out IEnrichedProductInstanceData<TFragment> enriched)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceData);
        // Fails, leaving enriched null, whenever the fragment cannot be provided for this id.
        if (!TryProvide(id, out var fragment))
        {
            enriched = null;
            return false;
        }

        enriched = new Enriched(productInstanceData, fragment);
        return true;
    }

    protected abstract TFragment Convert(TCachedData cachedData);

    private sealed class Enriched : IEnrichedProductInstanceData<TFragment>
    {
        public Enriched(IProductInstanceData data, TFragment fragment)
        {
            Guard.ThrowIf.Argument.IsNull(fragment);
            Guard.ThrowIf.Argument.IsNull(data);

            Basic = data;
            Fragment = fragment;
        }

        public IProductInstanceData Basic { get; }
        public TFragment Fragment { get; }
    }
}

internal abstract class ConcurrentProductInstanceFragmentProvider<TFragment> : ConcurrentProductInstanceFragmentProvider<TFragment, TFragment>
    where TFragment : class, IProductInstanceFragment
{
    protected ConcurrentProductInstanceFragmentProvider(IConcurrentDataCacheWithCreation<TFragment> cache)
        : base(cache)
    {
        Guard.ThrowIf.Argument.IsNull(cache);
    }

    /// <summary>
    /// Cached data and fragment are the same type here, so the cached object is handed out
    /// unchanged.
    /// </summary>
    protected sealed override TFragment Convert(TFragment cachedData)
    {
        Guard.ThrowIf.Argument.IsNull(cachedData);
        return cachedData;
    }
}
