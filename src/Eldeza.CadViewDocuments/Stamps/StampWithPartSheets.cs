/*
 * Cuts a table across a stamp sheet followed by part sheets. The stamp's inner frame serves as the
 * first page and part frames as the later ones, and pages beyond the part list fall back to a
 * default part sheet. TryCut reads the inner frame and builds a paging frame. It then asks the
 * cutting service for a block of placed pages and turns every page after the first into a
 * placement relative to the first page. Trailing parts equal to the default are dropped at
 * construction, because the default covers those pages anyway.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;

using Eldeza.CadViewEntities;
using Eldeza.Editor.Basic.Events.Documentation;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

internal sealed partial record StampWithPartSheets : StampSheets
{
	private readonly StampSheetFormat              _stamp;
	private readonly ConstantList<PartSheet>       _parts;
	private readonly StampSheetFormat              _defaultPart;

	protected override Type EqualityContract => typeof(StampWithPartSheets);

	public StampWithPartSheets(StampSheetFormat stamp, ConstantList<PartSheet> parts, StampSheetFormat defaultPart)
	{
		// Rejects an uninitialized ConstantList struct, that is, one whose IsValid is false.
		Guard.ThrowIf.Argument.IsStructNotInitialized(parts.IsValid);

		_stamp       = stamp;
		// Example: parts [A, D, D] with default D are stored as [A], while [D, A] stays unchanged
		// because only the tail is trimmed.
		_parts       = WithoutTailOfDefaultParts(parts, new AutoPlacedPartSheet(defaultPart));
		_defaultPart = defaultPart;
	}

	public override bool TryCut(
		ITableInStampSheetCutting cutting, Eldeza.CadViewEntities.CadController cadController, TableInStampSettings settings,
		[MaybeNullWhen(false)] out TableInStampCut cut)
	{
		Guard.ThrowIf.Argument.IsNull(cutting);
		Guard.ThrowIf.Argument.IsNull(settings);

		// When the stamp's inner frame cannot be read, the cut still succeeds, with an empty
		// result.
		if (!cutting.TryReadInnerFrame(cadController, _stamp.FrameFormat, out InnerFrame innerFrame))
		{
			cut = TableInStampCut.Empty;

			return true;
		}

		// The settings place the table origin relative to the inner frame's top-left corner, and
		// the page placement is derived from that origin.
		Position3D      tablePos       = settings.TableOriginAt(innerFrame.TopLeft);
		TablePagePlacement pagePlacement = cutting.PagePlacementAt(tablePos);
		var             defaultPartPage = new PartPage(new AutoPlacedPartSheet(_defaultPart), innerFrame);
		var             partPages      = ReadPartPages(cutting, cadController, defaultPartPage);
		TablePaging     paging         = TablePaging.StampFrame(CreateFrame(innerFrame, partPages, settings, pagePlacement));

		// Only a failed block preparation makes TryCut return false, and cut is then left null, as
		// MaybeNullWhen(false) allows.
		if (!cutting.TryPrepareBlock(cadController, paging, out TableBlock block))
		{
			cut = null!;

			return false;
		}

		cut = TableInStampCut.Of(
			block.Block, tablePos, CreateLayout(block.Pages, paging, partPages, defaultPartPage, settings, pagePlacement));

		return true;
	}

	public override TableInStampCutStatus CutLayout(ITableInStampLayoutCutting cutting)
	{
		Guard.ThrowIf.Argument.IsNull(cutting);

		return cutting.CutInMeasureDatabase();
	}

	/// <summary>
	/// Counts down from the end while items equal the default, then copies the remaining prefix.
	/// The same list comes back when nothing is trimmed, and an empty list when every item is the
	/// default.
	/// </summary>
	private static ConstantList<PartSheet> WithoutTailOfDefaultParts(ConstantList<PartSheet> parts, PartSheet defaultPart)
	{
		int           count = parts.Count;

		while (count > 0)
		{
			PartSheet last = parts[count - 1];

			if (!last.Equals(defaultPart))
			{
				break;
			}

			count--;
		}

		if (count == parts.Count)
		{
			return parts;
		}

		Prisarix.Collections.WriteProtected.Constant.List.ConstantList<PartSheet>.Builder builder = Prisarix.Collections.WriteProtected.Constant.List.ConstantList.CreateBuilder<PartSheet>(count);

		for (int i = 0; i < count; i++)
		{
			builder.Add(parts[i]);
		}

		return builder.MoveToConstant();
	}

	private static TableInStampCutLayout CreateLayout(
		ConstantList<PlacedTablePage> pages, TablePaging paging, ConstantList<PartPage> partPages, PartPage defaultPartPage,
		TableInStampSettings settings, TablePagePlacement pagePlacement)
	{
		ConstantList<TransformationMatrix> partPlacements = CreatePartPlacements(
			pages, partPages, defaultPartPage, settings, pagePlacement);

		return new TableInStampCutLayout(partPlacements, OverflowsFrame(pages, paging));
	}

	private static ConstantList<TransformationMatrix> CreatePartPlacements(
		ConstantList<PlacedTablePage> pages, ConstantList<PartPage> partPages, PartPage defaultPartPage, TableInStampSettings settings,
		TablePagePlacement pagePlacement)
	{
		// A single page, or none, needs no part placements, because placements exist only for the
		// pages after the first.
		if (pages.Count < 2)
		{
			return ConstantList<TransformationMatrix>.Empty;
		}

		Position2D origin = pages[0].Origin;
		ConstantList<TransformationMatrix>.Builder builder =
			Prisarix.Collections.WriteProtected.Constant.List.ConstantList.CreateBuilder<TransformationMatrix>(
				pages.Count - 1);

		for (int index = 1; index < pages.Count; index++)
		{
			// Page i uses part i-1, and pages beyond the part list use the default part page.
			PartPage page = index - 1 < partPages.Count ?
				partPages[index - 1] :
				defaultPartPage;

			// Offsets are taken from the first page's origin: with a first origin of (10,20), a
			// page at (510,20) is inserted at (500,0).
			Position2D insertionPoint = new(pages[index].Origin.X - origin.X, pages[index].Origin.Y - origin.Y);
			builder.Add(
				page.Sheet.PlacementAt(insertionPoint, settings.TableOriginAt(page.Frame.TopLeft), pagePlacement));
		}

		return builder.MoveToConstant();
	}

	/// <summary>
	/// Counts as overflowing when everything landed on one page and the pagination for that page's
	/// width allows zero height on the first page.
	/// </summary>
	private static bool OverflowsFrame(ConstantList<PlacedTablePage> pages, TablePaging paging) =>
		pages.Count == 1 && 
		paging.PaginationFor(pages[0].Width).FirstPageMaxHeight.Equals(Prisarix.Common.ValueObjects.Common.Distance.Zero);

	/// <summary>
	/// Builds the stamp area from the inner frame and one area per part page, each with its own
	/// frame size and title block. A default area combines the stamp's inner frame size with the
	/// default part's title block.
	/// </summary>
	private StampPageTableFrame CreateFrame(
		InnerFrame stampFrame, ConstantList<PartPage> partPages, TableInStampSettings settings,
		TablePagePlacement pagePlacement)
	{
		Prisarix.Collections.WriteProtected.Constant.List.ConstantList<StampPartSheet>.Builder partSheets =
			Prisarix.Collections.WriteProtected.Constant.List.ConstantList.CreateBuilder<StampPartSheet>(partPages.Count);

		foreach (PartPage partPage in partPages)
		{
			StampSheetArea partSheetArea = new(partPage.Frame.Size, partPage.Sheet.Format.TitleBlock);

			partSheets.Add(
				partPage.Sheet.FrameSheetOf(
					partSheetArea, settings.TableOriginAt(partPage.Frame.TopLeft), pagePlacement));
		}

		return new StampPageTableFrame(
			new StampSheetArea(stampFrame.Size, _stamp.TitleBlock), partSheets.MoveToConstant(),
			new StampSheetArea(stampFrame.Size, _defaultPart.TitleBlock), settings);
	}

	protected override bool PrintMembers(StringBuilder builder)
	{
		return base.PrintMembers(builder);
	}

	/// <summary>
	/// Pairs a part sheet with the inner frame read for it.
	/// </summary>
	private sealed record PartPage(PartSheet Sheet, InnerFrame Frame);
}
