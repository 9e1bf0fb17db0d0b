/*
 * Declares a product-instance description whose single member is a current system selection, typed
 * as non-nullable here.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IInstanceWithCurrentSystemDescription : IProductInstanceDescription
{
    ICurrentSystemSelection CurrentSystem { get; }
}
