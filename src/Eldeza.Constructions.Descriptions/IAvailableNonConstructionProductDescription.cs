using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Constructions.Descriptions;

/// <summary>
/// Продукт, доступный как неконструкция: без конструкции и не устаревший.
/// </summary>
[ProductDescription]
public interface IAvailableNonConstructionProductDescription : IProductDescription
{
    Absence<IConstruction> ConstructionAbsence { get; }

    Absence<IDeprecatedObject> DeprecationAbsence { get; }
}
