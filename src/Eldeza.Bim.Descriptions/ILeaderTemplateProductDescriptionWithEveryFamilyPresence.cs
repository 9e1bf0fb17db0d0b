/*
 * Declares a product description like the every-family leader-template one, except that each
 * predefined and custom family facade in its two lists is wrapped in Presence.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface ILeaderTemplateProductDescriptionWithEveryFamilyPresence : IProductDescription
{
    Presence<ILeaderTemplate> LeaderTemplateProductPresence { get; }

    IReadOnlyList<Presence<IPredefinedFamilyFacade>> PredefinedFamilies { get; }

    IReadOnlyList<Presence<ICustomFamilyFacade>> CustomFamilies { get; }
}
