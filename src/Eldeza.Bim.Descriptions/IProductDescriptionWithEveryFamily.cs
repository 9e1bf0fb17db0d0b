/*
 * Declares a product description with read-only lists of predefined and custom family facades, the
 * same member shape as the instance-level every-family description.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.PredefinedFamilies;
using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductDescriptionWithEveryFamily : IProductDescription
{
    IReadOnlyList<IPredefinedFamilyFacade> PredefinedFamilies { get; }

    IReadOnlyList<ICustomFamilyFacade> CustomFamilies { get; }
}
