using Eldeza.ModelsRepository.Views;

namespace Eldeza.ViewDocuments;

/// <summary>
/// Read-only specification view of a product.
/// </summary>
public interface IReadOnlySpecificationView : IReadOnlyProductView
{
}
