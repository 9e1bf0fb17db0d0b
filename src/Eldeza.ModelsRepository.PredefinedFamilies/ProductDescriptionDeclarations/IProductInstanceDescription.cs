/*
 * Describes a product instance by its ProductInstanceId.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

public interface IProductInstanceDescription
{
    ProductInstanceId Id { get; }
}
