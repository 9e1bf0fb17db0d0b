/*
 * Yields a clone source for each graphic symbol family predefined in the source view that is tied
 * to the given product instance. Evaluation is lazy, so the argument checks run only once the
 * sequence is enumerated.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Utils;
using Eldeza.ModelsRepository.Views;
using Eldeza.ServerUtils.Cloning;

using System.Collections.Generic;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAdditionalCloneSourcesForProductInstanceWithGraphicSymbolProvider : IConcurrentAdditionalCloneSourcesForProductInstanceWithLinkedViewFamiliesProvider
{
    public IEnumerable<AdditionalCloneSource> Provide(IReadOnlyProductView sourceView, IReadOnlyProductInstance productInstance)
    {
        Guard.ThrowIf.Argument.IsNull(sourceView, nameof(sourceView));
        Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));

        foreach (var family in sourceView.GetPredefinedFamilies<IGraphicSymbol>())
        {
            // Unlike the other providers here, the link is read from HiddenObjectId, whose top
            // instance id must equal productInstance.Id.
            if (family.Facade().HiddenObjectId.GetTopInstanceId() == productInstance.Id)
            {
                // The source pairs the symbol's repository object with the product instance so
                // later stages know which instance it accompanies.
                yield return new AdditionalCloneSource(new CloneSourceWithTransformation(family.AsRepositoryObject()), productInstance);
            }
        }
    }
}
