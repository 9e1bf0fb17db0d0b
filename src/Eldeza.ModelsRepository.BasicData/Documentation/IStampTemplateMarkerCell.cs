/*
 * Declares a family record that places a marker number in one cell of a table template. The cell
 * is addressed by section index, by row index counted within that section, and by column index.
 * The template reference is typed as FamilyId but is serialized as an InstanceId.
 */
using System;

using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Documentation
{
	[PredefinedFamily("A02E1F3C-8F17-48FB-8E69-B538B24B5E29", "StampTemplateMarkerCell")]
	[FacadeComparer(typeof(StampTemplateMarkerCellEqualityComparer))]
	[FamilyWithLimitedAccessAttribute(FamilyAccessibility.NotAppendable)]
	public interface IStampTemplateMarkerCell : IMultipleFamilyFacade
	{
		[FamilyProperty("TemplateId", "TableTemplate", "StampTemplateMarkerCell")]
		[PropertySerializedType(typeof(InstanceId))]
		FamilyId TemplateId { get; }

		[FamilyProperty("SectionIndex", "SectionIndex", "StampTemplateMarkerCell")]
		Int32 SectionIndex { get; }

		[FamilyProperty("RowIndexWithinSection", "RowIndex", "StampTemplateMarkerCell")]
		Int32 RowIndexWithinSection { get; }

		[FamilyProperty("ColumnIndex", "ColumnIndex", "StampTemplateMarkerCell")]
		Int32 ColumnIndex { get; }

		[FamilyProperty("MarkerNumber", "StampMarkerNumber", "StampTemplateMarkerCell")]
		Int32 MarkerNumber { get; }
	}
}
