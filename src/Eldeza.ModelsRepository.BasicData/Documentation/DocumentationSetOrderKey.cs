/*
 * Sort key for documentation set views that orders by position first and breaks ties by view
 * object id.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

public readonly record struct DocumentationSetOrderKey(int Position, ModelObjectId ViewObjectId)
	: IComparable<DocumentationSetOrderKey>
{
	/// <summary>
	/// A null position becomes 0, so views without one sort together with views at position 0.
	/// </summary>
	public static DocumentationSetOrderKey Create(IDocumentationSetViewPosition? position, ModelObjectId viewObjectId) =>
		new(position.GetPositionOrZero(), viewObjectId);

	public int CompareTo(DocumentationSetOrderKey other)
	{
		int positionComparison = Position.CompareTo(other.Position);
		return positionComparison != 0 ? positionComparison : ViewObjectId.CompareTo(other.ViewObjectId);
	}
}
