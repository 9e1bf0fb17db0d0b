/*
 * Collects one entry per With<T>() call, in call order, looking each fragment up in the explorer
 * at that moment; Build turns the list into drawing data only if every requested fragment was
 * found.
 */
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer;

internal sealed class EnrichedProductInstanceDataBuilder : IProductInstanceDataEnrichmentConfigurator
{
    private readonly IProductInstanceExplorer _explorers;

    private readonly List<(Type Type, object? Value)> _collectedFragments;

    public EnrichedProductInstanceDataBuilder(IProductInstanceExplorer explorers)
    {
        Guard.ThrowIf.Argument.IsNull(explorers);

        _explorers = explorers;
        _collectedFragments = new List<(Type Type, object? Value)>();
    }

    public IProductInstanceDataEnrichmentConfigurator With<TFragment>()
        where TFragment : class
    {
        // A fragment not available when With is called is stored as null, and that null later
        // makes Build return null.
        _collectedFragments.Add((typeof(TFragment), _explorers.TryGetFragment<TFragment>(out var fragment) ? fragment : null));
        return this;
    }

    public ProductInstanceDrawingData? Build(IProductInstanceData productInstanceData)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceData);

        // Example: With<A>() found and With<B>() missing gives null here; with no With calls at
        // all the list is empty and Build still returns drawing data.
        if (_collectedFragments.Any(item => item.Value is null))
        {
            return null;
        }

        var fragments = new ProductInstanceLoadedFragments(
            _collectedFragments
                .ToConstantList(info => (info.Type, info.Value!)));

        return new ProductInstanceDrawingData(productInstanceData, fragments);
    }
}
