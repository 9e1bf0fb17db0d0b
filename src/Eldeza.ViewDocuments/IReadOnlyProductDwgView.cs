using Eldeza.ModelsRepository.Views;

namespace Eldeza.ViewDocuments;

/// <summary>
/// Read-only drawing view of a product.
/// </summary>
public interface IReadOnlyProductDwgView : IReadOnlyProductView
{
}
