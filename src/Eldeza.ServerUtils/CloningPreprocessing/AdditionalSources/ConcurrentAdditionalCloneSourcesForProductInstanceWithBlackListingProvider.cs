/*
 * Yields a clone source for each view-template exclusion family predefined in the source view
 * whose product instance belongs to the given product instance. Nothing runs until enumeration.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Utils;
using Eldeza.ModelsRepository.Views;
using Eldeza.ServerUtils.Cloning;

using System.Collections.Generic;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAdditionalCloneSourcesForProductInstanceWithBlackListingProvider : IConcurrentAdditionalCloneSourcesForProductInstanceWithLinkedViewFamiliesProvider
{
    public IEnumerable<AdditionalCloneSource> Provide(IReadOnlyProductView sourceView, IReadOnlyProductInstance productInstance)
    {
        // Because this method uses yield return, these guards throw on the first MoveNext, not at
        // the call.
        Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
        Guard.ThrowIf.Argument.IsNull(sourceView, nameof(sourceView));

        foreach (var family in sourceView.GetPredefinedFamilies<IProductInstanceExcludeFromApplyingFamilyByViewTemplate>())
        {
            // Matching goes through GetTopInstanceId, so the family's own ProductInstanceId may
            // differ from productInstance.Id as long as its top id equals it.
            if (family.Facade().ProductInstanceId.GetTopInstanceId() == productInstance.Id)
            {
                // Each match is wrapped with its repository object and paired with the instance it
                // was found for.
                yield return new AdditionalCloneSource(new CloneSourceWithTransformation(family.AsRepositoryObject()), productInstance);
            }
        }
    }
}
