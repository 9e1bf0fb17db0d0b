/*
 * Declares a product description that combines a Presence-wrapped leader template with read-only
 * lists of predefined and custom family facades, with each list item held directly.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface ILeaderTemplateProductDescriptionWithEveryFamily : IProductDescription
{
    Presence<ILeaderTemplate> LeaderTemplateProductPresence { get; }

    IReadOnlyList<IPredefinedFamilyFacade> PredefinedFamilies { get; }

    IReadOnlyList<ICustomFamilyFacade> CustomFamilies { get; }
}
