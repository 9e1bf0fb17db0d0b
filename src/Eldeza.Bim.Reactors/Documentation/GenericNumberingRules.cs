/*
 * Numbering rules for views outside the main set that have no stamp sheet numbering of their own.
 * They yield no stamp sheet numbers and no count, list one whole-set page per stamp, and write
 * manual overrides onto the stamp.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.Reactors.Documentation;

internal sealed class GenericNumberingRules : ViewNumberingRules
{
	private GenericNumberingRules()
	{
	}

	public static readonly GenericNumberingRules Instance = new();

	public override bool IsInMainSet => false;

	public override StampSheetNumberingOfView GetStampSheetNumbering(ViewInSetOrder view, MainSetSheetOrDocumentNumbering mainSet)
	{
		// A null count means no sheet count is produced for this view.
		return new(ConstantDictionary<InstanceId, string>.Empty, null);
	}

	public override ConstantList<WholeSetPageOfView> GetWholeSetPages(ViewInSetOrder view)
	{
		ConstantList<WholeSetPageOfView>.Builder result = ConstantList.CreateBuilder<WholeSetPageOfView>(view.Stamps.Count);
		foreach (StampNumberingItem stampItem in view.Stamps)
		{
			// The stamp's own page override is passed through unchanged, unlike the document
			// rules, which also derive it from the sheet override.
			result.Add(new WholeSetPageOfView(stampItem.Id, ConstantList<StampNumberingItem>.Empty, stampItem.PageNumberOverride));
		}
		return result.MoveToConstant();
	}

	public override ICustomPropertyInstanceValueSetter CreateSheetNumberSetter(FamilyId viewFamilyId, FamilyId stampId, StampRole stampRole)
	{
		return new ManualStampSheetNumberPropertyInstanceValueSetter(stampId, true);
	}

	public override ICustomPropertyInstanceValueSetter CreatePageNumberSetter(FamilyId viewFamilyId, FamilyId stampId)
	{
		return new ManualStampPageNumberPropertyInstanceValueSetter(stampId);
	}
}
