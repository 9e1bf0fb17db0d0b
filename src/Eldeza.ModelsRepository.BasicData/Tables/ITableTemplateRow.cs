using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// A row of a table template: the section it stands in, its place there, the section's kind and
/// its height.
/// </summary>
[PredefinedFamily("F8E10EBE-4C8C-4A6D-B0D0-F78BD053D324", "TableTemplateRow")]
[FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
public interface ITableTemplateRow : IMultipleFamilyFacade
{
    /// <summary>
    /// Typed as FamilyId but serialized as InstanceId: the template root this part belongs to.
    /// </summary>
    [FamilyProperty("TemplateId", "TableTemplate", "TableTemplateRow")]
    [PropertySerializedType(typeof(InstanceId))]
    FamilyId TemplateId { get; }

    [FamilyProperty("SectionIndex", "SectionIndex", "TableTemplateRow")]
    int SectionIndex { get; }

    /// <summary>
    /// Counted inside the section given by SectionIndex.
    /// </summary>
    [FamilyProperty("IndexWithinSection", "RowIndex", "TableTemplateRow")]
    int IndexWithinSection { get; }

    [FamilyProperty("SectionKind", "SectionKind", "TableTemplateRow")]
    TableSectionKind SectionKind { get; }

    [FamilyProperty("Height", "Height", "TableTemplateRow")]
    Distance Height { get; }
}
