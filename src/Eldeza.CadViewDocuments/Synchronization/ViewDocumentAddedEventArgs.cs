using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Synchronization;

/// <summary>
/// Represents the event arguments for when a view document is added.
/// </summary>
/// <param name="id">The <see cref="ViewId"/> of the added document.</param>
public sealed class ViewDocumentAddedEventArgs(ViewId id) : EventArgs
{
	/// <summary>
	/// Gets the identifier of the added document.
	/// </summary>
	public ViewId Id { get; } = id;
}
