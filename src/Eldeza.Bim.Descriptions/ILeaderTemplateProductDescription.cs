/*
 * Declares a product description, marked with ProductDescription rather than
 * ProductInstanceDescription, whose single member is a Presence-wrapped leader template.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface ILeaderTemplateProductDescription : IProductDescription
{
    Presence<ILeaderTemplate> LeaderTemplateProductPresence { get; }
}
