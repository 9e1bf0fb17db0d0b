using Eldeza.ModelsRepository.Views;

namespace Eldeza.ViewDocuments;

/// <summary>
/// Writable drawing view of a product; the repository finds its implementation by this interface.
/// </summary>
public interface IProductDwgView : IProductView
{
}
