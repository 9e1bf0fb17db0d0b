/*
 * Product shape of a named product with space graphics: a name that may be null and the presences
 * of its space drawable families.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface INamedProductWithSpaceGraphicFamiliesDescription : IProductDescription
{
    IProductName? Name { get; }

    IReadOnlyList<Presence<ISpaceDrawable>> DrawableFamilyPresences { get; }
}
