using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Shared settings for main and continuation stamps, which StampBaseEquality compares together with
/// family and transformation.
/// </summary>
public interface IStampBase : ISpaceDrawable, IDrawable, IPredefinedFamilyFacade, IFamilyFacadeBase, IMultipleFamilyFacade, IViewDocumentFamily
{
	[FamilyProperty("StampFrameFormat", "StampFrameFormat", "StampName", PropertyEditMode.View | PropertyEditMode.Create | PropertyEditMode.Delete)]
	StampFrameFormat FrameFormat { get; }

	[FamilyProperty("InventoryStampPresence", "InventoryStamp", "StampName", PropertyEditMode.View | PropertyEditMode.Create | PropertyEditMode.Delete)]
	InventoryStampPresence InventoryStamp { get; }

	[FamilyProperty("ApprovalStampCount", "ApprovalStamp", "StampName", PropertyEditMode.View | PropertyEditMode.Create | PropertyEditMode.Delete)]
	ApprovalStampCount ApprovalStamp { get; }

	/// <summary>
	/// The edit modes are a flags combination, so their order here does not change the result.
	/// </summary>
	[FamilyProperty("PageNumberingStampPresence", "PageNumberingStamp", "StampName", PropertyEditMode.Delete | PropertyEditMode.Create | PropertyEditMode.View)]
	PageNumberingStampPresence PageNumberingStamp { get; }
}
