/*
 * Computes the main-set sheet and document numbering once over the views in set order. The
 * per-view rules can then share the resulting count, the auto numbers and the first counted view.
 */
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Bim.Reactors.Documentation;

internal readonly struct MainSetSheetOrDocumentNumbering
{
	private MainSetSheetOrDocumentNumbering(int count, ConstantDictionary<InstanceId, string> autoNumbers, InstanceId firstCountedId)
	{
		Count = count;
		AutoNumbers = autoNumbers;
		FirstCountedId = firstCountedId;
	}

	public int Count { get; }
	public ConstantDictionary<InstanceId, string> AutoNumbers { get; }

	public InstanceId FirstCountedId { get; }

	public static MainSetSheetOrDocumentNumbering Create(ReadOnlyList<ViewInSetOrder> viewsInSetOrder)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(viewsInSetOrder.IsValid, nameof(viewsInSetOrder));

		NumberSequence numberSequence = new();
		ConstantDictionary<InstanceId, string>.Builder mainSetAutoNumbers = ConstantDictionary.CreateBuilder<InstanceId, string>(0);
		InstanceId mainSetFirstCountedSheetId = InstanceId.Empty;
		foreach (ViewInSetOrder viewOrder in viewsInSetOrder)
		{
			// Only views whose subtype rules place them in the main set take part, and uncounted
			// ones take no position in the sequence.
			if (ViewNumberingRules.FromSubtype(viewOrder.Subtype).IsInMainSet)
			{
				if (viewOrder.NumberOverride.IsCounted)
				{
					// A count of zero before Next marks the first counted view. FirstCountedId
					// stays InstanceId.Empty when no view is counted.
					if (numberSequence.Count == 0)
						mainSetFirstCountedSheetId = viewOrder.Id;
					string number = numberSequence.Next(viewOrder.NumberOverride);
					// Views with a manual number still advance the sequence, but only
					// auto-numbered ones get a stored number.
					if (viewOrder.NumberOverride.IsAuto)
						mainSetAutoNumbers.Add(viewOrder.Id, number);
				}
			}
		}

		return new MainSetSheetOrDocumentNumbering(numberSequence.Count, mainSetAutoNumbers.MoveToConstant(), mainSetFirstCountedSheetId);
	}
}
