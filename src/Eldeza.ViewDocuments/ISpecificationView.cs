using Eldeza.ModelsRepository.Views;

namespace Eldeza.ViewDocuments;

/// <summary>
/// Writable specification view of a product.
/// </summary>
public interface ISpecificationView : IProductView
{
}
