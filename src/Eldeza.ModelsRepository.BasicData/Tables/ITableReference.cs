using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// Facade of a table placed on a view that shows the content of another (table) view: the source
/// view, where the table stands and how it is split into pages.
/// </summary>
[PredefinedFamily("1D214293-BB13-4C88-B599-5F727F551417", "TableReferenceName")]
[FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
public interface ITableReference : IPlacedTable, IMultipleFamilyFacade, ISpaceDrawable, IViewDocumentFamily
{
    /// <summary>
    /// Typed as ViewId but serialized as RepositoryObjectId; the view the table is taken from.
    /// </summary>
    [FamilyProperty("TableReferenceSourceViewId", "SourceViewId", "TableReferenceName", PropertyEditMode.ReadOnly)]
    [PropertySerializedType(typeof(RepositoryObjectId))]
    ViewId SourceViewId { get; }

    /// <summary>
    /// Zero keeps the table on one page.
    /// </summary>
    [FamilyProperty("TableReferenceFirstPageMaxHeight", "FirstPageMaxHeight", "TableReferenceName", PropertyEditMode.Editable)]
    Distance FirstPageMaxHeight { get; }

    [FamilyProperty("TableReferenceOtherPagesMaxHeight", "OtherPagesMaxHeight", "TableReferenceName", PropertyEditMode.Editable)]
    Distance OtherPagesMaxHeight { get; }

    [FamilyProperty("TableReferencePagesFlow", "PagesFlow", "TableReferenceName", PropertyEditMode.Editable)]
    TablePagesFlow PagesFlow { get; }

    [FamilyProperty("TableReferencePagesGap", "PagesGap", "TableReferenceName", PropertyEditMode.Editable)]
    Distance PagesGap { get; }
}
