/*
 * Gathers the read-only family properties that both main and continuation stamps inherit: frame
 * format, inventory stamp, approval stamp count and page numbering stamp.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// A member added here is not part of StampBaseEquality until that method compares it as well.
/// </summary>
public interface IStampBase : ISpaceDrawable, IDrawable, IPredefinedFamilyFacade, IFamilyFacadeBase, IMultipleFamilyFacade, IViewDocumentFamily
{
	/// <summary>
	/// Each property here is grouped under the StampName key and can't be edited.
	/// </summary>
	[FamilyProperty("StampFrameFormat", "StampFrameFormat", "StampName", PropertyEditMode.ReadOnly)]
	StampFrameFormat FrameFormat { get; }

	[FamilyProperty("InventoryStampPresence", "InventoryStamp", "StampName", PropertyEditMode.ReadOnly)]
	InventoryStampPresence InventoryStamp { get; }

	[FamilyProperty("ApprovalStampCount", "ApprovalStamp", "StampName", PropertyEditMode.ReadOnly)]
	ApprovalStampCount ApprovalStamp { get; }

	[FamilyProperty("PageNumberingStampPresence", "PageNumberingStamp", "StampName", PropertyEditMode.ReadOnly)]
	PageNumberingStampPresence PageNumberingStamp { get; }
}
