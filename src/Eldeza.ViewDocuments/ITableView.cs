using Eldeza.ModelsRepository.Views;

namespace Eldeza.ViewDocuments;

/// <summary>
/// Writable table view of a product.
/// </summary>
public interface ITableView : IProductView
{
}
