/*
 * Yields a clone source for each user-defined layer family predefined in the source view whose
 * ProductInstanceId resolves to the given product instance. Being an iterator, it does no work or
 * validation until enumerated.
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
internal sealed class ConcurrentAdditionalCloneSourcesForUserDefinedLayersProvider : IConcurrentAdditionalCloneSourcesForProductInstanceWithLinkedViewFamiliesProvider
{
    public IEnumerable<AdditionalCloneSource> Provide(IReadOnlyProductView sourceView, IReadOnlyProductInstance productInstance)
    {
        Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
        Guard.ThrowIf.Argument.IsNull(sourceView, nameof(sourceView));

        foreach (var family in sourceView.GetPredefinedFamilies<IProductInstanceUserDefinedLayer>())
        {
            // A layer recorded against a nested instance still matches if GetTopInstanceId maps it
            // to productInstance.Id.
            if (family.Facade().ProductInstanceId.GetTopInstanceId() == productInstance.Id)
            {
                // Each matching layer becomes one source paired with the product instance.
                yield return new AdditionalCloneSource(new CloneSourceWithTransformation(family.AsRepositoryObject()), productInstance);
            }
        }
    }
}
