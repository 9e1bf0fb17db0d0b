using Eldeza.ModelsRepository.Views;

namespace Eldeza.ViewDocuments;

/// <summary>
/// Read-only table view of a product.
/// </summary>
public interface IReadOnlyTableView : IReadOnlyProductView
{
}
