using Eldeza.ModelsRepository.Views;

namespace Eldeza.ViewDocuments;

/// <summary>
/// Writable reference document of a documentation set.
/// </summary>
public interface IReferenceDocumentView : IProductView
{
}
