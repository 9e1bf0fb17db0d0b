using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// A merged region of a table template's section: its edge columns and its edge rows within the
/// section.
/// </summary>
[PredefinedFamily("C39489B0-1D92-430D-86AB-5381AB64DB83", "TableTemplateMergedRegion")]
[FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
public interface ITableTemplateMergedRegion : IMultipleFamilyFacade
{
    /// <summary>
    /// Typed as FamilyId but serialized as InstanceId: the template root this part belongs to.
    /// </summary>
    [FamilyProperty("TemplateId", "TableTemplate", "TableTemplateMergedRegion")]
    [PropertySerializedType(typeof(InstanceId))]
    FamilyId TemplateId { get; }

    [FamilyProperty("SectionIndex", "SectionIndex", "TableTemplateMergedRegion")]
    int SectionIndex { get; }

    [FamilyProperty("Left", "Left", "TableTemplateMergedRegion")]
    int Left { get; }

    [FamilyProperty("TopWithinSection", "Top", "TableTemplateMergedRegion")]
    int TopWithinSection { get; }

    [FamilyProperty("Right", "Right", "TableTemplateMergedRegion")]
    int Right { get; }

    [FamilyProperty("BottomWithinSection", "Bottom", "TableTemplateMergedRegion")]
    int BottomWithinSection { get; }
}
