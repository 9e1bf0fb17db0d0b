/*
 * Treats two stamps as equal when their runtime type, family, transformation and four shared
 * properties match.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

internal static class StampBaseEquality
{
	public static bool AreEqual(IStampBase x, IStampBase y)
	{
		// A null argument throws instead of returning false.
		Guard.ThrowIf.Argument.IsNull(x, nameof(x));
		Guard.ThrowIf.Argument.IsNull(y, nameof(y));
		return
			((object)x).GetType() == ((object)y).GetType() &&
			x.FamilyId == y.FamilyId &&
			x.Transformation.Equals(y.Transformation) &&
			x.FrameFormat == y.FrameFormat &&
			x.InventoryStamp == y.InventoryStamp &&
			x.ApprovalStamp == y.ApprovalStamp &&
			x.PageNumberingStamp == y.PageNumberingStamp;
	}
}
