/*
 * Collects extra clone sources for a product instance from every injected per-view provider, but
 * only when the cloning context reports identical, non-null source and destination views. Provide
 * checks its arguments, then either returns empty data or wraps one combined sequence built from
 * each provider's output.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAdditionalCloneDataForProductInstanceWithLinkedViewFamiliesProvider : IConcurrentAdditionalCloneDataForProductInstanceProvider
{
    private readonly IReadOnlyList<IConcurrentAdditionalCloneSourcesForProductInstanceWithLinkedViewFamiliesProvider> _providers;

    public ConcurrentAdditionalCloneDataForProductInstanceWithLinkedViewFamiliesProvider(IReadOnlyList<IConcurrentAdditionalCloneSourcesForProductInstanceWithLinkedViewFamiliesProvider> providers)
    {
        Guard.ThrowIf.Argument.IsNull(providers, nameof(providers));

        _providers = providers;
    }

    public AdditionalCloneData Provide(IReadOnlyProductInstance productInstance, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection)
    {
        Guard.ThrowIf.Argument.IsNull(viewsCloningContext, nameof(viewsCloningContext));
        Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));

        // When the views differ or either is null, no provider is consulted and the result is
        // AdditionalCloneData.Empty().
        if (!viewsCloningContext.AreViewsSameAndNotNull)
        {
            return AdditionalCloneData.Empty();
        }
        return AdditionalCloneData.WithSources(GetAttachedFamilies(productInstance, viewsCloningContext.SourceView));
    }

    private IEnumerable<AdditionalCloneSource> GetAttachedFamilies(IReadOnlyProductInstance productInstance, IReadOnlyProductView? sourceView)
    {
        // SourceView is nullable in its declared type, so this guard returns an empty sequence
        // rather than passing null to providers.
        if (sourceView == null)
        {
            return Enumerable.Empty<AdditionalCloneSource>();
        }

        // Concat only chains the sequences without enumerating them, so the result follows the
        // order of the providers list; with zero providers it stays empty. The shown providers are
        // iterator methods, so their bodies (including their guards) run only when the result is
        // enumerated.
        var result = Enumerable.Empty<AdditionalCloneSource>();
        foreach (var provider in _providers)
        {
            result = result.Concat(provider.Provide(sourceView, productInstance));
        }
        return result;
    }
}
