using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// A sheet that extensions and supplementary stamps may occupy.
/// </summary>
public abstract record StampPartSheet
{
	/// <summary>
	/// Sets the area from the positional parameter.
	/// </summary>
	protected StampPartSheet(StampSheetArea Area) => this.Area = Area;

	/// <summary>
	/// The sheet's frame and title-block table.
	/// </summary>
	public StampSheetArea Area { get; init; }

	/// <summary>
	/// The sheet's table placed on a page the height limit imposes.
	/// </summary>
	public abstract TablePageSlot SlotOf(Distance maxHeight);
}
