/*
 * Uses a two-step lookup. The non-generic provider's AsSupported yields a typed provider only for
 * supported fragment types, and that provider then provides, loads or enriches fragments per
 * product instance id.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer;

internal interface IConcurrentProductInstanceFragmentProvider
{
    bool AsSupported<TFragment>([MaybeNullWhen(false)] out IConcurrentProductInstanceFragmentProvider<TFragment> provider)
        where TFragment : class;
}

[SuppressMessage("ReSharper", "UnusedTypeParameter")]
internal interface IConcurrentProductInstanceFragmentProvider<TFragment> where TFragment : class
{
    /// <summary>
    /// The out value may be null when the method returns false; the same holds for TryEnrich.
    /// </summary>
    bool TryProvide(ProductInstanceId id, [MaybeNullWhen(false)] out TFragment fragment);
    void EnsureLoaded(ProductInstanceId id);
    bool TryEnrich(ProductInstanceId id, IProductInstanceData productInstanceData, [MaybeNullWhen(false)] out IEnrichedProductInstanceData<TFragment> enriched);
}
