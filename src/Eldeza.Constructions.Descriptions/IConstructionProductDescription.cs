using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Constructions.Descriptions;

/// <summary>
/// Продукт со списком своих семейств конструкций.
/// </summary>
[ProductDescription]
public interface IConstructionProductDescription : IProductDescription
{
    IReadOnlyList<IConstruction> ConstructionFamilies { get; }
}
