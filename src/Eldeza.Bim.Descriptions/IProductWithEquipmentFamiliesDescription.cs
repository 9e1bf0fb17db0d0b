/*
 * Declares a product description whose single member is a read-only list of equipment families,
 * held directly.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithEquipmentFamiliesDescription : IProductDescription
{
    IReadOnlyList<IEquipment> EquipmentFamilies { get; }
}
