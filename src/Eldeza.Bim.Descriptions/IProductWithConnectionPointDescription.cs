/*
 * Declares a product description that pairs a Presence-wrapped space connection point with an
 * Absence-wrapped non-model product.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithConnectionPointDescription : IProductDescription
{
    Presence<ISpaceConnectionPoint> ConnectionPointPresence { get; }

    Absence<INonModelProduct> NonModelProductAbsence { get; }
}
