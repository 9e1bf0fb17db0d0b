using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// A cell of a table template with its own text or style, addressed by section, row within that
/// section and column.
/// </summary>
[PredefinedFamily("3A1DAC52-3812-40A7-83AC-03F9208F93BC", "TableTemplateCell")]
[FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
public interface ITableTemplateCell : IMultipleFamilyFacade
{
    /// <summary>
    /// Typed as FamilyId but serialized as InstanceId: the template root this part belongs to.
    /// </summary>
    [FamilyProperty("TemplateId", "TableTemplate", "TableTemplateCell")]
    [PropertySerializedType(typeof(InstanceId))]
    FamilyId TemplateId { get; }

    [FamilyProperty("SectionIndex", "SectionIndex", "TableTemplateCell")]
    int SectionIndex { get; }

    [FamilyProperty("RowIndexWithinSection", "RowIndex", "TableTemplateCell")]
    int RowIndexWithinSection { get; }

    [FamilyProperty("ColumnIndex", "ColumnIndex", "TableTemplateCell")]
    int ColumnIndex { get; }

    /// <summary>
    /// Null where the cell keeps the template's text.
    /// </summary>
    [FamilyProperty("Text", "Text", "TableTemplateCell")]
    string? Text { get; }

    [FamilyProperty("StyleOverride", "StyleOverride", "TableTemplateCell")]
    TableCellStyleOverride StyleOverride { get; }
}
