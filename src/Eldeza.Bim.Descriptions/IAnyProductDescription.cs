using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// Product shape with no conditions: every product matches it.
/// </summary>
[ProductDescription]
public interface IAnyProductDescription : IProductDescription
{
}
