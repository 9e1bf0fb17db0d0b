/*
 * Builds the user-facing remarks that say what happens to one old construction when the root
 * construction is replaced, each tagged Info, Warning or Error. Describe takes one of three paths.
 * Mapped instances with no pair give a single error. No pair gives warnings about everything that
 * is lost. A pair gives remarks on what moves, which overrides transfer, how formula-read values
 * change, which references are lost and whether the construction shifts. The pair's placement in
 * the new root is composed once and shared by the formula comparison and the shift check. Names,
 * views and readers are sorted with DisplayNameComparer so the text comes out in a fixed order.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction;

internal static class ReplacementRowDetails
{
	/// <summary>
	/// Result of comparing one formula-read value before and after replacement. Only Changed comes
	/// with display texts for both sides; ChangedWithoutValues is used for placement, which has no
	/// text to show.
	/// </summary>
	private enum ValueComparison
	{
		Same,
		Changed,
		ChangedWithoutValues,
		NotCompared
	}

	// No more lines are shown; the rest go into a separate "and N more…" line.
	private const int ShownLineCount = 5;

	/// <summary>
	/// Marked not localizable: these are fixed punctuation, while the words come from the resource
	/// strings.
	/// </summary>
	[Localizable(false)]
	private const string ListSeparator = ", ";
	/// <summary>
	/// Used by ListReaders to join a reader's name and the reader property name into one line.
	/// </summary>
	[Localizable(false)]
	private const string FormulaReaderFormat = "{0} · {1}";

	/// <summary>
	/// pair may be null. Only the no-pair path guarantees a non-empty list; the pair path can
	/// return an empty list.
	/// </summary>
	internal static IReadOnlyList<ReplacementRemark> Describe(
		RootConstructionReplacementAnalysis.OldConstruction oldConstruction,
		NewRootConstructionAnalysis.NewPlace? pair, bool hasAllowedPlace,
		TransformationMatrix newRootPlacement, PairValueOverrides pairValueOverrides)
	{
		Guard.ThrowIf.Argument.IsNull(oldConstruction, nameof(oldConstruction));
		Guard.ThrowIf.Argument.IsNull(newRootPlacement, nameof(newRootPlacement));
		Guard.ThrowIf.Argument.IsNull(pairValueOverrides, nameof(pairValueOverrides));

		var remarks = new List<ReplacementRemark>();

		// The mapped check runs first and only succeeds when pair is null, so a construction with
		// mapped instances and no pair gets a single error and skips DescribeWithoutPair.
		if (TryDescribeMappedWithoutPlace(oldConstruction, pair, hasAllowedPlace, out var remark))
			remarks.Add(remark);
		else if (pair is null)
			DescribeWithoutPair(oldConstruction, remarks);
		else
		{
			// The composed matrix is what CompareValues and ReplacementShiftTexts compare against
			// the old PlacementInProduct.
			var pairPlacement = newRootPlacement * pair.PlacementInNewRoot;
			DescribeWithPair(oldConstruction, pair, pairPlacement, pairValueOverrides, remarks);
		}

		return remarks;
	}

	/// <summary>
	/// Produces an Error only when there are mapped instance names and no pair. hasAllowedPlace
	/// picks the message that asks the user to choose a place over the one saying the product is
	/// missing. More than one name picks the plural resource.
	/// </summary>
	private static bool TryDescribeMappedWithoutPlace(
		RootConstructionReplacementAnalysis.OldConstruction oldConstruction, NewRootConstructionAnalysis.NewPlace? pair,
		bool hasAllowedPlace, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out ReplacementRemark? remark)
	{
		var mappedInstanceNames = oldConstruction.MappedInstanceNames;
		// With a pair, the mapping moves along with it, and DescribeWithPair reports that as Info
		// instead.
		if (mappedInstanceNames.Count == 0 || pair is not null)
		{
			remark = null;
			return false;
		}

		// Example: names "B" and "A" are sorted, quoted and joined with ", " so "A" comes first.
		var namesText = JoinQuotedSorted(mappedInstanceNames);
		var severalObjects = mappedInstanceNames.Count > 1;
		var text = hasAllowedPlace
			? string.Format(severalObjects
				? Resources.Strings.ReplaceRootChoosePlaceForMappedSeveral
				: Resources.Strings.ReplaceRootChoosePlaceForMapped,
				namesText)
			: string.Format(severalObjects
				? Resources.Strings.ReplaceRootMappedProductMissingSeveral
				: Resources.Strings.ReplaceRootMappedProductMissing,
				oldConstruction.ProductName, namesText);
		remark = new ReplacementRemark(ReplacementRemarkLevel.Error, text);
		return true;
	}

	/// <summary>
	/// Every remark here is a Warning, because nothing tied to the old construction has a place to
	/// go.
	/// </summary>
	private static void DescribeWithoutPair(RootConstructionReplacementAnalysis.OldConstruction oldConstruction,
		List<ReplacementRemark> remarks)
	{
		if (oldConstruction.BoundObjectCount > 0)
		{
			var objectsText = Resources.StringsCountedNouns.Format(oldConstruction.BoundObjectCount,
				nameof(Resources.StringsCountedNouns.ReplaceRootObjectsBecomeUnboundCounted));
			remarks.Add(Warning(objectsText));
		}

		DescribeViews(oldConstruction.ViewReferences, ReplacementRemarkLevel.Warning,
			views => string.Format(Resources.Strings.ReplaceRootCurrentConstructionLost, views),
			views => string.Format(Resources.Strings.ReplaceRootVisibleConstructionsExclusionLost, views),
			remarks);

		if (oldConstruction.Overrides.Count > 0)
		{
			var overridesText = JoinOverrides(oldConstruction.Overrides);
			remarks.Add(Warning(string.Format(Resources.Strings.ReplaceRootValuesNotTransferred, overridesText)));
		}

		// With no pair there is nothing to read from, so every formula read is listed as stopping.
		if (oldConstruction.FormulaReads.Count > 0)
			remarks.Add(DescribeStoppedFormulas(oldConstruction.FormulaReads));

		// Both reference counts are lost without a pair. Example: 2 any-pair and 3 same-product
		// references give one warning with a count of 5.
		var lostReferenceCount =
			oldConstruction.AnyPairReferenceCount + oldConstruction.SameProductPairReferenceCount;
		AddLostReferences(lostReferenceCount, remarks);

		// remarks is the fresh list from Describe, so an empty list means nothing at all was
		// reported, and this Info stands in for it.
		if (remarks.Count == 0)
			remarks.Add(Info(Resources.Strings.ReplaceRootNoReferences));
	}

	/// <summary>
	/// Remarks are added in a fixed order: bound objects, mapping, views, overrides, formulas, lost
	/// references, then shift. Moves are reported as Info.
	/// </summary>
	private static void DescribeWithPair(RootConstructionReplacementAnalysis.OldConstruction oldConstruction,
		NewRootConstructionAnalysis.NewPlace pair, TransformationMatrix pairPlacement,
		PairValueOverrides pairValueOverrides, List<ReplacementRemark> remarks)
	{
		var pairName = pair.Path.Name;
		// Decides whether overrides can carry over and whether references that need the same
		// product are lost.
		var isSameProduct = pair.ProductId == oldConstruction.ProductId;

		if (oldConstruction.BoundObjectCount > 0)
		{
			var objectsText = Resources.StringsCountedNouns.Format(oldConstruction.BoundObjectCount,
				nameof(Resources.StringsCountedNouns.ObjectsCounted));
			remarks.Add(Info(string.Format(Resources.Strings.ReplaceRootObjectsMove, objectsText, pairName)));
		}

		if (oldConstruction.MappedInstanceNames.Count > 0)
		{
			var mappedObjectsText = JoinQuotedSorted(oldConstruction.MappedInstanceNames);
			remarks.Add(Info(string.Format(Resources.Strings.ReplaceRootMappingMoves, mappedObjectsText)));
		}

		DescribeViews(oldConstruction.ViewReferences, ReplacementRemarkLevel.Info,
			views => string.Format(Resources.Strings.ReplaceRootCurrentConstructionMoves, views, pairName),
			views => string.Format(Resources.Strings.ReplaceRootVisibleConstructionsExclusionMoves, views, pairName),
			remarks);

		DescribeOverrides(oldConstruction, pair, isSameProduct, pairValueOverrides, remarks);
		DescribeFormulas(oldConstruction, pair, pairPlacement, pairValueOverrides, remarks);

		// References counted in AnyPairReferenceCount survive any pair. Only those that need the
		// same product are lost, and only when the products differ.
		if (!isSameProduct)
			AddLostReferences(oldConstruction.SameProductPairReferenceCount, remarks);

		// A Warning is added only when TryDescribe returns a shift text for the old and composed
		// placements.
		if (ReplacementShiftTexts.TryDescribe(oldConstruction.PlacementInProduct, pairPlacement, out var shiftText))
			remarks.Add(Warning(string.Format(Resources.Strings.ReplaceRootShifted, shiftText)));
	}

	/// <summary>
	/// Splits references by kind and adds at most one remark per kind, both at the given level. The
	/// callbacks supply the wording, so the no-pair and pair paths share the grouping. An unknown
	/// kind throws.
	/// </summary>
	private static void DescribeViews(
		IReadOnlyList<RootConstructionReplacementAnalysis.ViewReference> viewReferences, ReplacementRemarkLevel level,
		Func<string, string> describeCurrentConstruction, Func<string, string> describeHiddenConstructions,
		List<ReplacementRemark> remarks)
	{
		var currentViews = new List<RootConstructionReplacementAnalysis.ViewReference>();
		var hiddenInViews = new List<RootConstructionReplacementAnalysis.ViewReference>();
		foreach (var viewReference in viewReferences)
			switch (viewReference.Kind)
			{
				case RootConstructionReplacementAnalysis.ViewReferenceKind.AsCurrentConstuction:
					currentViews.Add(viewReference);
					break;
				case RootConstructionReplacementAnalysis.ViewReferenceKind.HiddenInView:
					hiddenInViews.Add(viewReference);
					break;
				default:
					throw new InvalidEnumArgumentException(nameof(viewReferences), (int)viewReference.Kind,
						typeof(RootConstructionReplacementAnalysis.ViewReferenceKind));
			}

		if (currentViews.Count > 0)
			remarks.Add(new ReplacementRemark(level, describeCurrentConstruction(NameViews(currentViews))));

		if (hiddenInViews.Count > 0)
			remarks.Add(new ReplacementRemark(level, describeHiddenConstructions(NameViews(hiddenInViews))));
	}

	/// <summary>
	/// Sorts the list it is given in place, which is safe because DescribeViews builds these lists
	/// locally. Views set by formula get extra wording, and the count selects the singular or
	/// plural resource.
	/// </summary>
	private static string NameViews(List<RootConstructionReplacementAnalysis.ViewReference> views)
	{
		views.Sort((left, right) => DisplayNameComparer.Instance.Compare(left.ViewName, right.ViewName));

		var namedViews = new List<string>(views.Count);
		foreach (var viewReference in views)
		{
			var namedView = ClientLogic.Resources.Strings.QuotedName(viewReference.ViewName);
			namedViews.Add(viewReference.IsFormula
				? string.Format(Resources.Strings.ReplaceRootSetByFormula, namedView)
				: namedView);
		}

		var viewsText = string.Join(ListSeparator, namedViews);
		return string.Format(views.Count > 1 ? Resources.Strings.ReplaceRootViewsSeveral
			: Resources.Strings.ReplaceRootViewSingle, viewsText);
	}

	/// <summary>
	/// When the products differ, all overrides go into one warning naming the pair. When they are
	/// the same, each override is split by IsConflicting for the pair's place and property key into
	/// transferred (Info) and conflicting (Warning).
	/// </summary>
	private static void DescribeOverrides(RootConstructionReplacementAnalysis.OldConstruction oldConstruction, NewRootConstructionAnalysis.NewPlace pair,
		bool isSameProduct, PairValueOverrides pairValueOverrides, List<ReplacementRemark> remarks)
	{
		if (oldConstruction.Overrides.Count == 0)
			return;

		if (!isSameProduct)
		{
			var overridesText = JoinOverrides(oldConstruction.Overrides);
			var text = string.Format(Resources.Strings.ReplaceRootValuesNotTransferredOtherConstruction,
				overridesText, pair.Path.Name);
			remarks.Add(Warning(text));
			return;
		}

		var transferred = new List<RootConstructionReplacementAnalysis.ValueOverride>();
		var conflicting = new List<RootConstructionReplacementAnalysis.ValueOverride>();
		foreach (var valueOverride in oldConstruction.Overrides)
			if (pairValueOverrides.IsConflicting(pair.Place, valueOverride.PropertyKey))
				conflicting.Add(valueOverride);
			else
				transferred.Add(valueOverride);

		if (transferred.Count > 0)
		{
			var overridesText = JoinOverrides(transferred);
			remarks.Add(Info(string.Format(Resources.Strings.ReplaceRootValuesTransferred, overridesText)));
		}

		if (conflicting.Count > 0)
		{
			var overridesText = JoinOverrides(conflicting);
			var text = string.Format(Resources.Strings.ReplaceRootValuesNotTransferredConflict, overridesText, pair.Path.Name);
			remarks.Add(Warning(text));
		}
	}

	/// <summary>
	/// A read whose field the pair lacks is listed as stopping. Otherwise CompareValues sorts it
	/// into a bucket: changed values are grouped, and same or not-compared values are only counted.
	/// </summary>
	private static void DescribeFormulas(RootConstructionReplacementAnalysis.OldConstruction oldConstruction,
		NewRootConstructionAnalysis.NewPlace pair, TransformationMatrix pairPlacement,
		PairValueOverrides pairValueOverrides, List<ReplacementRemark> remarks)
	{
		var formulaReads = oldConstruction.FormulaReads;
		if (formulaReads.Count == 0)
			return;

		var stoppedReads = new List<RootConstructionReplacementAnalysis.FormulaRead>();
		// The key includes both value texts, so reads of one property with the same before and
		// after values collapse into one warning that lists all their readers.
		var reportedValues = new Dictionary<(Eldeza.ModelsRepository.DataProvider.InstanceFieldId ReadPropertyKey, string Value, string PairValue), List<RootConstructionReplacementAnalysis.FormulaRead>>();
		var valuesWithoutText = new Dictionary<Eldeza.ModelsRepository.DataProvider.InstanceFieldId, List<RootConstructionReplacementAnalysis.FormulaRead>>();
		var sameValueCount = 0;
		var notComparedCount = 0;

		foreach (var formulaRead in formulaReads)
		{
			if (!pair.HasReadField(formulaRead.ReadField))
			{
				stoppedReads.Add(formulaRead);
				continue;
			}

			switch (CompareValues(oldConstruction, formulaRead, pair, pairPlacement, pairValueOverrides, out var valueText, out var pairValueText))
			{
				case ValueComparison.Same:
					sameValueCount++;
					break;
				case ValueComparison.Changed:
					// CompareValues sets both texts whenever it returns Changed, so the
					// null-forgiving operators hold here.
					AddToGroup(reportedValues, (formulaRead.ReadPropertyKey, valueText!, pairValueText!), formulaRead);
					break;
				case ValueComparison.ChangedWithoutValues:
					AddToGroup(valuesWithoutText, formulaRead.ReadPropertyKey, formulaRead);
					break;
				case ValueComparison.NotCompared:
					notComparedCount++;
					break;
				default:
					throw new InvalidOperationException("Every value comparison is described");
			}
		}

		if (stoppedReads.Count > 0)
			remarks.Add(DescribeStoppedFormulas(stoppedReads));

		// Groups are ordered by property display name, then ordinally by old value, then by new
		// value.
		foreach (var ((_, valueText, pairValueText), readers) in SortByPropertyName(reportedValues,
			(left, right) =>
			{
				var byValue = string.CompareOrdinal(left.Value, right.Value);
				return byValue != 0 ? byValue : string.CompareOrdinal(left.PairValue, right.PairValue);
			}))
		{
			// Every group holds at least one read, because AddToGroup creates a list only while
			// adding to it, so index 0 exists.
			var propertyName = readers[0].ReadPropertyName;
			var text = string.Format(Resources.Strings.ReplaceRootFormulaValueChanges, propertyName, valueText, pairValueText);
			remarks.Add(new ReplacementRemark(ReplacementRemarkLevel.Warning, text, ListReaders(readers)));
		}

		// The tie-breaker returns 0, so groups whose property names compare equal get no further
		// ordering.
		foreach (var (_, readers) in SortByPropertyName(valuesWithoutText, (left, right) => 0))
		{
			var propertyName = readers[0].ReadPropertyName;
			var text = string.Format(Resources.Strings.ReplaceRootFormulaValueWillChange, propertyName);
			remarks.Add(new ReplacementRemark(ReplacementRemarkLevel.Warning, text, ListReaders(readers)));
		}

		if (sameValueCount > 0)
			remarks.Add(Info(Resources.StringsCountedNouns.Format(sameValueCount,
				nameof(Resources.StringsCountedNouns.ReplaceRootFormulasSameValuesCounted))));

		if (notComparedCount > 0)
		{
			var text = Resources.StringsCountedNouns.Format(notComparedCount,
				nameof(Resources.StringsCountedNouns.ReplaceRootFormulasWillReadCounted));
			remarks.Add(Info(string.Format(Resources.Strings.ReplaceRootFormulasReadPair, text, pair.Path.Name)));
		}
	}

	/// <summary>
	/// Text compares the old and pair texts ordinally and gives NotCompared if either text is
	/// unavailable. Placement uses AlignsWith. Level compares rounded Z elevations. LevelName is
	/// never compared.
	/// </summary>
	private static ValueComparison CompareValues(RootConstructionReplacementAnalysis.OldConstruction oldConstruction,
		RootConstructionReplacementAnalysis.FormulaRead formulaRead, NewRootConstructionAnalysis.NewPlace pair,
		TransformationMatrix pairPlacement, PairValueOverrides pairValueOverrides,
		out string? value, out string? pairValue)
	{
		// Cleared up front so every result except Changed leaves both texts null.
		value = null;
		pairValue = null;
		switch (formulaRead.Kind)
		{
			case RootConstructionReplacementAnalysis.ReadPropertyKind.Text:
				if (!formulaRead.TryGetValueText(out var valueText)
				    || !TryGetPairValueText(formulaRead, pair, pairValueOverrides, out var pairValueText))
					return ValueComparison.NotCompared;

				if (string.Equals(valueText, pairValueText, StringComparison.Ordinal))
					return ValueComparison.Same;

				value = DescribeValue(valueText);
				pairValue = DescribeValue(pairValueText);
				return ValueComparison.Changed;
			case RootConstructionReplacementAnalysis.ReadPropertyKind.Placement:
				return Eldeza.ModelsRepository.BasicData.Constructions.ConstructionPlacements
					.AlignsWith(oldConstruction.PlacementInProduct, pairPlacement)
					? ValueComparison.Same : ValueComparison.ChangedWithoutValues;
			case RootConstructionReplacementAnalysis.ReadPropertyKind.Level:
				var oldElevation = oldConstruction.PlacementInProduct.Translation.Z;
				var pairElevation = pairPlacement.Translation.Z;
				// Same when the rounded values differ by less than 1. Example: 3000 and 3000 after
				// rounding give Same, while 3000 and 3001 give Changed with both elevations
				// formatted.
				if (Math.Abs(ReplacementShiftTexts.RoundMillimeters(pairElevation)
				             - ReplacementShiftTexts.RoundMillimeters(oldElevation)) < 1)
					return ValueComparison.Same;

				value = Eldeza.ModelsRepository.BasicData.Constructions.LevelElevations.Format(oldElevation);
				pairValue = Eldeza.ModelsRepository.BasicData.Constructions.LevelElevations.Format(pairElevation);
				return ValueComparison.Changed;
			case RootConstructionReplacementAnalysis.ReadPropertyKind.LevelName:
				return ValueComparison.NotCompared;
			default:
				throw new InvalidEnumArgumentException(nameof(formulaRead), (int)formulaRead.Kind,
					typeof(RootConstructionReplacementAnalysis.ReadPropertyKind));
		}
	}

	// A transferred setting wins over a copied value.
	private static bool TryGetPairValueText(RootConstructionReplacementAnalysis.FormulaRead formulaRead,
		NewRootConstructionAnalysis.NewPlace pair, PairValueOverrides pairValueOverrides, out string pairValueText)
	{
		// When a transferred override exists, its result is final. If its text is unavailable this
		// returns false without falling back to the copied field value.
		if (pairValueOverrides.TryGetTransferred(pair.Place, formulaRead.ReadPropertyKey, out var transferred))
		{
			var usable = transferred!.TryGetValueText(out var transferredText);
			// Empty string is a placeholder so the out parameter is non-null. Callers ignore it
			// when the method returns false.
			pairValueText = transferredText ?? string.Empty;
			return usable;
		}

		var read = pair.TryGetReadFieldValueText(formulaRead.ReadField, out var copiedText);
		pairValueText = copiedText ?? string.Empty;
		return read;
	}

	/// <summary>
	/// Lists the readers of the given reads under one warning saying those formulas stop
	/// evaluating.
	/// </summary>
	private static ReplacementRemark DescribeStoppedFormulas(
		IReadOnlyList<RootConstructionReplacementAnalysis.FormulaRead> formulaReads)
		=> new(ReplacementRemarkLevel.Warning, Resources.Strings.ReplaceRootFormulasStopEvaluating, ListReaders(formulaReads));

	/// <summary>
	/// A zero or negative count adds nothing.
	/// </summary>
	private static void AddLostReferences(int referenceCount, List<ReplacementRemark> remarks)
	{
		if (referenceCount > 0)
			remarks.Add(Warning(Resources.StringsCountedNouns.Format(referenceCount,
				nameof(Resources.StringsCountedNouns.ReplaceRootReferencesLostCounted))));
	}

	/// <summary>
	/// Readers are formatted and sorted, then cut to ShownLineCount. Example: 7 readers give the
	/// first 5 names plus a line reporting 2 more.
	/// </summary>
	private static IReadOnlyList<string> ListReaders(
		IReadOnlyList<RootConstructionReplacementAnalysis.FormulaRead> formulaReads)
	{
		var names = new List<string>(formulaReads.Count);
		foreach (var formulaRead in formulaReads)
			names.Add(string.Format(FormulaReaderFormat, formulaRead.ReaderName, formulaRead.ReaderPropertyName));

		names.Sort(DisplayNameComparer.Instance);
		if (names.Count <= ShownLineCount)
			return names;

		var shownNames = names.GetRange(0, ShownLineCount);
		shownNames.Add(string.Format(Resources.Strings.ReplaceRootMoreLines, names.Count - ShownLineCount));
		return shownNames;
	}

	/// <summary>
	/// An override shows its value when a value text is available, otherwise just the property
	/// name. Sorting happens after formatting, so it orders by the displayed text.
	/// </summary>
	private static string JoinOverrides(IReadOnlyList<RootConstructionReplacementAnalysis.ValueOverride> overrides)
	{
		var namedOverrides = new List<string>(overrides.Count);
		foreach (var valueOverride in overrides)
			namedOverrides.Add(valueOverride.TryGetValueText(out var valueText)
				? string.Format(Resources.Strings.ReplaceRootPropertyWithValue, valueOverride.PropertyName,
					DescribeValue(valueText))
				: valueOverride.PropertyName);

		namedOverrides.Sort(DisplayNameComparer.Instance);
		return string.Join(ListSeparator, namedOverrides);
	}

	/// <summary>
	/// Copies into an array so the caller's list is not reordered. Names are sorted before quoting,
	/// so the quote characters do not affect the order.
	/// </summary>
	private static string JoinQuotedSorted(IReadOnlyList<string> names)
	{
		var sortedNames = new string[names.Count];
		for (var nameNumber = 0; nameNumber < names.Count; nameNumber++)
			sortedNames[nameNumber] = names[nameNumber];

		Array.Sort(sortedNames, DisplayNameComparer.Instance);
		return string.Join(ListSeparator, sortedNames.Select(name => ClientLogic.Resources.Strings.QuotedName(name)));
	}

	/// <summary>
	/// An empty value shows the EmptyValue resource instead of an empty pair of quotes.
	/// </summary>
	private static string DescribeValue(string valueText)
		=> valueText.Length == 0 ? Resources.Strings.EmptyValue : ClientLogic.Resources.Strings.QuotedName(valueText);

	/// <summary>
	/// Appends the read to the list under key, creating and registering the list on first use.
	/// </summary>
	private static void AddToGroup<TKey>(Dictionary<TKey, List<RootConstructionReplacementAnalysis.FormulaRead>> groups, TKey key,
		RootConstructionReplacementAnalysis.FormulaRead formulaRead)
		where TKey : notnull
	{
		if (!groups.TryGetValue(key, out var formulaReads))
		{
			formulaReads = new List<RootConstructionReplacementAnalysis.FormulaRead>();
			groups.Add(key, formulaReads);
		}

		formulaReads.Add(formulaRead);
	}

	/// <summary>
	/// Copies the dictionary entries, because a dictionary has no order. Groups are ordered by
	/// their first read's ReadPropertyName, and the caller's comparison breaks ties.
	/// </summary>
	private static List<KeyValuePair<TKey, List<RootConstructionReplacementAnalysis.FormulaRead>>> SortByPropertyName<TKey>(
		Dictionary<TKey, List<RootConstructionReplacementAnalysis.FormulaRead>> groups,
		Comparison<TKey> compareSamePropertyGroups)
		where TKey : notnull
	{
		var orderedGroups = new List<KeyValuePair<TKey, List<RootConstructionReplacementAnalysis.FormulaRead>>>(groups);
		orderedGroups.Sort((left, right) =>
		{
			var byPropertyName = DisplayNameComparer.Instance.Compare(left.Value[0].ReadPropertyName,
				right.Value[0].ReadPropertyName);
			return byPropertyName != 0 ? byPropertyName : compareSamePropertyGroups(left.Key, right.Key);
		});

		return orderedGroups;
	}

	private static ReplacementRemark Info(string text) => new(ReplacementRemarkLevel.Info, text);

	private static ReplacementRemark Warning(string text) => new(ReplacementRemarkLevel.Warning, text);
}
