/*
 * Describes a construction instance by three members: the construction family as a Presence, plus
 * the same product name and space graphic model that INamedInstanceWithTransformationDescription
 * declares.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Constructions.Descriptions;

/// <summary>
/// Экземпляр конструкции: конструкция, наименование продукта и графическая модель.
/// </summary>
[ProductInstanceDescription]
public interface IConstructionInstanceDescription : IProductInstanceDescription
{
    Presence<IConstruction> Construction { get; }

    IProductName ProductName { get; }

    ISpaceGraphicModel SpaceGraphicModel { get; }
}
