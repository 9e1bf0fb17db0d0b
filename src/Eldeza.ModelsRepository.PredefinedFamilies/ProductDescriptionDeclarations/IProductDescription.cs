/*
 * Describes a product by its repository object identifier.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

public interface IProductDescription
{
    RepositoryObjectId Id { get; }
}
