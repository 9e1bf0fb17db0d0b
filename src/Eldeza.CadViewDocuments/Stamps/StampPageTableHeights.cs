/*
 * Works out how tall a table may grow on each page of a stamped sheet, so that it can be split
 * across pages. Both public methods take the table's right edge as the frame's X offset plus the
 * table width. PageMaxHeight then takes that edge against each sheet's frame and title block, and
 * any height that is not above zero becomes zero.
 */
using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

internal static class StampPageTableHeights
{
	public static PlacedTablePagination Pagination(StampPageTableFrame frame, Distance tableWidth)
	{
		Guard.ThrowIf.Argument.IsNull(frame);

		var tableRight = frame.Settings.OffsetX + tableWidth;
		var stampMaxHeight = PageMaxHeight(frame, frame.StampSheet, tableRight);
		var partMaxHeight = PageMaxHeight(frame, frame.DefaultPartSheet, tableRight);
		// If either height is not above zero, Pagination makes both heights zero rather than
		// keeping only one.
		var usable = IsPositive(stampMaxHeight)
		             && IsPositive(partMaxHeight);

		return new PlacedTablePagination(
			usable ? Distance.CreateOrThrow(stampMaxHeight) : Distance.Zero,
			usable ? Distance.CreateOrThrow(partMaxHeight) : Distance.Zero,
			frame.Settings.PagesFlow,
			frame.Settings.PagesGap);
	}

	public static ConstantList<TablePageSlot> OtherPageSlots(StampPageTableFrame frame, Distance tableWidth)
	{
		Guard.ThrowIf.Argument.IsNull(frame);

		var tableRight = frame.Settings.OffsetX + tableWidth;
		var slots = ConstantList.CreateBuilder<TablePageSlot>(frame.PartSheets.Count);

		foreach (var partSheet in frame.PartSheets)
		{
			var maxHeight = PageMaxHeight(frame, partSheet.Area, tableRight);
			// Each part sheet gets its own slot, in the same order, with zero when its height does
			// not fit.
			slots.Add(partSheet.SlotOf(IsPositive(maxHeight) ? Distance.CreateOrThrow(maxHeight) : Distance.Zero));
		}

		return slots.MoveToConstant();
	}

	private static Meter PageMaxHeight(StampPageTableFrame frame, StampSheetArea sheet, Distance tableRight)
	{
		// This is where the title block begins, measured from the inner frame's left edge.
		var titleColumnLeft = sheet.InnerFrame.Width - sheet.TitleBlock.Width;
		// Only a table reaching past that point loses the title block's height. For example, with
		// a frame 287 high and a block 55 high, the result is 232, less the offset and gap.
		var usablePageHeight = tableRight.Meter.GreaterThan(titleColumnLeft, Meter.Epsilon)
			? sheet.InnerFrame.Height - sheet.TitleBlock.Height
			: sheet.InnerFrame.Height.Meter;

		return usablePageHeight - frame.Settings.OffsetY.Meter - frame.Settings.BottomGap.Meter;
	}

	private static bool IsPositive(Meter height)
		=> height.GreaterThan(Meter.Zero, Meter.Epsilon);
}
