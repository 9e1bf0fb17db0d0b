/*
 * Declares a product-instance description that exposes two read-only lists, one of predefined
 * family facades and one of custom family facades.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IInstanceDescriptionWithEveryFamily : IProductInstanceDescription
{
    IReadOnlyList<IPredefinedFamilyFacade> PredefinedFamilies { get; }

    IReadOnlyList<ICustomFamilyFacade> CustomFamilies { get; }
}
