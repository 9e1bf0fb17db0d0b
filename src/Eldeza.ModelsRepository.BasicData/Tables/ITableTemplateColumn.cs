using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// A column of a table template: its place among the columns, width and whether it is hidden.
/// </summary>
[PredefinedFamily("161CEDBF-81D9-4095-BA33-8F88C73D9DE5", "TableTemplateColumn")]
[FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
public interface ITableTemplateColumn : IMultipleFamilyFacade
{
    /// <summary>
    /// Typed as FamilyId but serialized as InstanceId: the template root this part belongs to.
    /// </summary>
    [FamilyProperty("TemplateId", "TableTemplate", "TableTemplateColumn")]
    [PropertySerializedType(typeof(InstanceId))]
    FamilyId TemplateId { get; }

    [FamilyProperty("Index", "Index", "TableTemplateColumn")]
    int Index { get; }

    [FamilyProperty("Width", "Width", "TableTemplateColumn")]
    Distance Width { get; }

    [FamilyProperty("Hidden", "Hidden", "TableTemplateColumn")]
    bool Hidden { get; }
}
