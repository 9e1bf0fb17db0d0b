using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// The sheets a title block's stamp can be supplied for.
/// </summary>
internal abstract record StampSheets
{
	/// <summary>
	/// Only types in this assembly can derive from it.
	/// </summary>
	private protected StampSheets()
	{
	}

	public abstract bool TryCut(ITableInStampSheetCutting cutting, CadController cadController,
		TableInStampSettings settings, [MaybeNullWhen(false)] out TableInStampCut cut);

	public abstract TableInStampCutStatus CutLayout(ITableInStampLayoutCutting cutting);

	/// <summary>
	/// Reads the sheets out of the table's loading.
	/// </summary>
	/// <returns>Whether the sheets were read.</returns>
	public static bool TryRead(ITableInStampData<ITableInStamp> tableData,
		[MaybeNullWhen(false)] out StampSheets sheets)
	{
		Guard.ThrowIf.Argument.IsNull(tableData);

		// Data with no stamp family still counts as read. It gives NoStampSheets, so tables are
		// laid out without stamp sheets.
		if ((tableData.StampData.GetData() as IDrawableFamilyDataDefinedByFacade<IStamp>)?.FamilyCache?.GetData() is not { } stamp)
		{
			sheets = new NoStampSheets();
			return true;
		}

		// A stamp without sheet sources or templates is the only case that fails to read.
		if (tableData.SheetSources?.GetData() is not { } sources
		    || sources.Templates.GetData() is not { } templates)
		{
			sheets = null;
			return false;
		}

		// Sheet subtypes that allow one stamp only keep the stamp's frame format. They need no
		// title-block sizes.
		if (!SheetStampRules.AllowsSeveralStamps(sources.Subtype))
		{
			sheets = new SingleStampSheet(stamp.FrameFormat);
			return true;
		}

		// Parts with no stamp of their own fall back to the stamp's frame with the MainForm6 title
		// block.
		var defaultPart = FormatOf(stamp.FrameFormat, StampTableKind.MainForm6, templates, sources.Subtype);
		sheets = new StampWithPartSheets(
			FormatOf(stamp, templates, sources.Subtype),
			ReadParts(tableData.Parts, defaultPart, templates, sources.Subtype),
			defaultPart);
		return true;
	}

	/// <summary>
	/// Reads the parts as each placed itself.
	/// </summary>
	private static ConstantList<PartSheet> ReadParts(
		ConstantList<IDataCacheEntry<IStampData>> partEntries,
		StampSheetFormat defaultPart,
		DocumentationSetStampTemplateEntries templates,
		DocumentationSubtype sheetSubtype)
	{
		var parts = ConstantList.CreateBuilder<PartSheet>(partEntries.Count);

		foreach (var partEntry in partEntries)
		{
			parts.Add(ReadPart(partEntry, defaultPart, templates, sheetSubtype));
		}

		return parts.MoveToConstant();
	}

	/// <summary>
	/// Reads a part's placement as the sheet it lies on: the sheet type's stamp, or an
	/// overridden placement as a frame and table of that sheet's format.
	/// </summary>
	private static PartSheet ReadPart(
		IDataCacheEntry<IStampData> partEntry,
		StampSheetFormat defaultPart,
		DocumentationSetStampTemplateEntries templates,
		DocumentationSubtype sheetSubtype)
	{
		// Missing part data or a part with no stamp family is placed automatically on the default
		// part sheet.
		if (partEntry.GetData() is not { } partData
		    || (partData as IDrawableFamilyDataDefinedByFacade<IStamp>)?.FamilyCache?.GetData() is not { } partStamp)
		{
			return new AutoPlacedPartSheet(defaultPart);
		}

		var partFormat = FormatOf(partStamp, templates, sheetSubtype);

		// An overridden placement keeps the stamp's own transformation, so the part's sheet is
		// taken where it was moved.
		return partData.IsPlacementOverridden
			? new MovedPartSheet(partFormat, ((ISpaceDrawable)partStamp).Transformation)
			: new AutoPlacedPartSheet(partFormat);
	}

	private static StampSheetFormat FormatOf(IStamp stamp,
		DocumentationSetStampTemplateEntries templates,
		DocumentationSubtype sheetSubtype)
		=> FormatOf(stamp.FrameFormat, stamp.TitleBlockForm.ToStampTableKind(), templates, sheetSubtype);

	private static StampSheetFormat FormatOf(StampFrameFormat frameFormat, StampTableKind titleBlock,
		DocumentationSetStampTemplateEntries templates,
		DocumentationSubtype sheetSubtype)
		=> new(frameFormat, GetNominalSize(titleBlock, templates, sheetSubtype));

	/// <summary>
	/// Reads the nominal size of a title block's table: the sum of its visible columns'
	/// widths and of its rows' heights.
	/// </summary>
	private static StampAreaSize GetNominalSize(StampTableKind titleBlock,
		DocumentationSetStampTemplateEntries templates,
		DocumentationSubtype sheetSubtype)
	{
		// A missing template gives a zero size. PageMaxHeight then subtracts nothing for the title
		// block.
		if (titleBlock.SelectSlot(templates, sheetSubtype)?.Template.GetData() is not { } template)
		{
			return NoArea;
		}

		var width = Distance.Zero;
		foreach (var column in template.Columns)
		{
			// Hidden columns take no width on the sheet.
			if (!column.Hidden)
			{
				width += column.Width;
			}
		}

		var height = Distance.Zero;
		foreach (var section in template.Sections)
		{
			// Height sums every row of every section. Example: sections with rows 8, 8 and 15 give
			// 31.
			foreach (var row in section.Rows)
			{
				height += row.Height;
			}
		}

		return new StampAreaSize(width, height);
	}

	/// <summary>
	/// The size of a title block whose table template is not found.
	/// </summary>
	private static readonly StampAreaSize NoArea = new(Distance.Zero, Distance.Zero);
}
