using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

using System.Globalization;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.Reactors.Documentation;

/// <summary>
/// A main-set sheet is numbered as one sheet per view, not per stamp.
/// </summary>
internal sealed class MainSetSheetNumberingRules : ViewNumberingRules
{
	private MainSetSheetNumberingRules()
	{
	}

	public static readonly MainSetSheetNumberingRules Instance = new();

	public override bool IsInMainSet => true;

	/// <summary>
	/// A main-set sheet is numbered as a whole (its own number), so its stamps get no sheet numbers; the
	/// sheet count of the main set is written on its first counted sheet only.
	/// </summary>
	public override StampSheetNumberingOfView GetStampSheetNumbering(ViewInSetOrder view, MainSetSheetOrDocumentNumbering mainSet)
	{
		return new(ConstantDictionary<InstanceId, string>.Empty,
			view.Id == mainSet.FirstCountedId ? mainSet.Count.ToString(CultureInfo.InvariantCulture) : null);
	}

	public override ConstantList<WholeSetPageOfView> GetWholeSetPages(ViewInSetOrder view)
	{
		// A view with no stamps adds no page to the whole set.
		if (view.Stamps.Count == 0)
			return ConstantList<WholeSetPageOfView>.Empty;
		// One page per view, keyed by the view id, that carries all of its stamps.
		return ConstantList.Create(new WholeSetPageOfView(view.Id, view.Stamps, GetPageNumberOverride(view.NumberOverride, view.PageNumberOverride)));
	}

	public override ICustomPropertyInstanceValueSetter CreateSheetNumberSetter(FamilyId viewFamilyId, FamilyId stampId, StampRole stampRole)
	{
		return new ManualSheetOrDocumentNumberPropertyInstanceValueSetter(viewFamilyId);
	}

	public override ICustomPropertyInstanceValueSetter CreatePageNumberSetter(FamilyId viewFamilyId, FamilyId stampId)
	{
		return new ManualMainSetSheetPageNumberPropertyInstanceValueSetter(viewFamilyId);
	}
}
