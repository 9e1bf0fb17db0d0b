/*
 * Product shape that pairs a presence of the system family with an absence of the non-model
 * product family, both given as typed members.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithSystemDescription : IProductDescription
{
    Presence<ISystem> SystemPresence { get; }

    Absence<INonModelProduct> NonModelProductAbsence { get; }
}
