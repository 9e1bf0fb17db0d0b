using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// Product shape of a system.
/// </summary>
[ProductDescription]
public interface ISystemProductDescription : IProductDescription
{
    ISystem System { get; }
}
