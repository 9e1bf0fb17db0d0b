/*
 * Numbers the stamps of a document view, with two shared instances that differ only in whether the
 * document belongs to the main set. Sheet numbers come from one NumberSequence run over the
 * stamps, with lead stamps always taken as auto, and the number of counted stamps becomes the
 * view's sheet count. Pages are listed one per stamp, and the setters write overrides onto the
 * stamp rather than the view.
 */
using System;
using System.Globalization;

using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Bim.Reactors.Documentation;

internal sealed class DocumentNumberingRules : ViewNumberingRules
{
	private DocumentNumberingRules(bool isInMainSet)
	{
		IsInMainSet = isInMainSet;
	}

	public static readonly DocumentNumberingRules MainSetDocument = new(isInMainSet: true);
	public static readonly DocumentNumberingRules AttachedDocument = new(isInMainSet: false);

	public override bool IsInMainSet { get; }

	public override StampSheetNumberingOfView GetStampSheetNumbering(ViewInSetOrder view, MainSetSheetOrDocumentNumbering mainSet)
	{
		// Counted first, so the loop below knows whether the view has more than one counted stamp
		// before any number is kept.
		int countedStampCount = CountCountedStamps(view.Stamps);
		ConstantDictionary<InstanceId, string>.Builder sheetNumbers = ConstantDictionary.CreateBuilder<InstanceId, string>(view.Stamps.Count);

		NumberSequence numberSequence = new();

		foreach (StampNumberingItem stampItem in view.Stamps)
		{
			var numberOverride = SheetNumberOverrideOf(stampItem);
			// Every stamp advances the sequence, the lead stamp included, so a lead stamp still
			// takes a position even though its number is never stored.
			string number = numberSequence.Next(numberOverride);
			if (stampItem.Role != StampRole.Lead)
			{
				// When at most one stamp is counted, counted stamps get no sheet number while
				// uncounted ones keep theirs. For example, in a view whose only counted stamp is a
				// non-lead one, that stamp is left out.
				if (countedStampCount > 1 || !numberOverride.IsCounted)
				{
					sheetNumbers.Add(stampItem.Id, number);
				}
			}
		}

		return new(sheetNumbers.MoveToConstant(), countedStampCount.ToString(CultureInfo.InvariantCulture));
	}

	public override ConstantList<WholeSetPageOfView> GetWholeSetPages(ViewInSetOrder view)
	{
		ConstantList<WholeSetPageOfView>.Builder result = ConstantList.CreateBuilder<WholeSetPageOfView>(view.Stamps.Count);
		foreach (StampNumberingItem stampItem in view.Stamps)
		{
			result.Add(new WholeSetPageOfView(stampItem.Id, ConstantList<StampNumberingItem>.Empty, GetPageNumberOverride(SheetNumberOverrideOf(stampItem), stampItem.PageNumberOverride)));
		}
		return result.MoveToConstant();
	}

	public override ICustomPropertyInstanceValueSetter CreateSheetNumberSetter(FamilyId viewFamilyId, FamilyId stampId, StampRole stampRole)
	{
		return new ManualStampSheetNumberPropertyInstanceValueSetter(stampId, stampRole == StampRole.Lead);
	}

	public override ICustomPropertyInstanceValueSetter CreatePageNumberSetter(FamilyId viewFamilyId, FamilyId stampId)
	{
		return new ManualStampPageNumberPropertyInstanceValueSetter(stampId);
	}

	private static int CountCountedStamps(ReadOnlyList<StampNumberingItem> stamps)
	{
		int result = 0;
		foreach (StampNumberingItem stamp in stamps)
		{
			if (SheetNumberOverrideOf(stamp).IsCounted)
			{
				result++;
			}
		}
		return result;
	}

	private static NumberOverride SheetNumberOverrideOf(StampNumberingItem stamp)
	{
		return stamp.Role != StampRole.Lead ? stamp.SheetNumberOverride : NumberOverride.Auto;
	}
}
