/*
 * Explores the fragments of one product instance by searching a shared, ordered list of fragment
 * providers for one that supports the requested fragment type, then forwarding this instance's id
 * to it. Fragment lookups, preloading and enrichment all go through that search. GetEnrichedData
 * runs a configurator against a builder that queries this explorer back through TryGetFragment.
 */
#nullable enable
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer;

internal sealed partial class ProductInstanceExplorer : IProductInstanceExplorer, IEnrichedProductInstanceDataProvider
{
    private readonly IReadOnlyList<IConcurrentProductInstanceFragmentProvider> _providers;
    private readonly ProductInstanceId _productInstanceId;

    public ProductInstanceExplorer(IReadOnlyList<IConcurrentProductInstanceFragmentProvider> providers, ProductInstanceId productInstanceId)
    {
        Guard.ThrowIf.Argument.IsNull(providers);

        _providers = providers;
        _productInstanceId = productInstanceId;
    }

    public bool TryEnrichWithFragment<TFragment>(IProductInstanceData productInstanceData, [MaybeNullWhen(false)] out IEnrichedProductInstanceData<TFragment> enriched)
        where TFragment : class
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceData);
        // Without a supporting provider this gives false with enriched null; otherwise the
        // provider's own result decides.
        if (FindSupported<TFragment>(out var supported))
        {
            return supported.TryEnrich(_productInstanceId, productInstanceData, out enriched);
        }

        enriched = null;

        return false;
    }

    public bool TryGetFragment<TFragment>([MaybeNullWhen(false)] out TFragment fragment)
        where TFragment : class
    {
        if (FindSupported<TFragment>(out var supported))
        {
            // Also false when a provider exists but its cache entry has no data yet.
            return supported.TryProvide(_productInstanceId, out fragment);
        }

        fragment = null;
        return false;
    }

    public TFragment GetFragmentOrDefault<TFragment>(TFragment defaultValue)
        where TFragment : class
    {
        Guard.ThrowIf.Argument.IsNull(defaultValue);
        if (TryGetFragment<TFragment>(out var part))
        {
            return part;
        }

        return defaultValue;
    }

    public void EnsureLoaded<TFragment>()
        where TFragment : class
    {
        // Does nothing when no provider supports the type.
        if (FindSupported<TFragment>(out var supported))
        {
            supported.EnsureLoaded(_productInstanceId);
        }
    }

    public ProductInstanceDrawingData? GetEnrichedData(IProductInstanceData productInstanceData, Action<IProductInstanceDataEnrichmentConfigurator> configurator)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceData);

        var builder = new EnrichedProductInstanceDataBuilder(this);
        // A null configurator requests no fragments, so Build returns drawing data with an empty
        // fragment list.
        configurator?.Invoke(builder);

        return builder.Build(productInstanceData);
    }

    private bool FindSupported<TFragment>([MaybeNullWhen(false)] out IConcurrentProductInstanceFragmentProvider<TFragment> provider)
        where TFragment : class
    {
        // Providers are tried in list order and the first whose AsSupported succeeds wins, so list
        // order decides which provider serves a type that more than one supports.
        using var enumerator = _providers.ToReadOnly().GetEnumerator();

        while (enumerator.MoveNext())
        {
            if (enumerator.Current.AsSupported<TFragment>(out var supported))
            {
                provider = supported;
                return true;
            }
        }

        provider = null;
        return false;
    }
}
