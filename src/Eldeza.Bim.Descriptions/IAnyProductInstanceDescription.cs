using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// Instance shape with no conditions: every product instance matches it.
/// </summary>
[ProductInstanceDescription]
public interface IAnyProductInstanceDescription : IProductInstanceDescription
{
}
