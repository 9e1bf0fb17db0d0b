using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Constructions.Descriptions;

/// <summary>
/// Экземпляр с наименованием продукта и графической моделью.
/// </summary>
[ProductInstanceDescription]
public interface INamedInstanceWithTransformationDescription : IProductInstanceDescription
{
    IProductName ProductName { get; }

    ISpaceGraphicModel SpaceGraphicModel { get; }
}
