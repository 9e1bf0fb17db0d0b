/*
 * Declares a product description that pairs a Presence-wrapped leader template with a directly
 * held product name.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface INamedLeaderTemplateProductDescription : IProductDescription
{
    Presence<ILeaderTemplate> LeaderTemplateProductPresence { get; }

    IProductName Name { get; }
}
