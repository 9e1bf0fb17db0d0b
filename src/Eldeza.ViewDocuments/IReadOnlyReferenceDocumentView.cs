using Eldeza.ModelsRepository.Views;

namespace Eldeza.ViewDocuments;

/// <summary>
/// Read-only reference document of a documentation set.
/// </summary>
public interface IReadOnlyReferenceDocumentView : IReadOnlyProductView
{
}
