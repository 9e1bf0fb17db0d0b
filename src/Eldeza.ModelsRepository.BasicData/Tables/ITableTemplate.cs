using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// Facade of a table template's root family: the family the template's columns, rows, cells and
/// stamp marker cells name as their template. It holds what the template has once: its default
/// cell style, row order, page mode and decimal separators.
/// </summary>
[PredefinedFamily("8CF98C75-2E5E-47B9-8BC2-CA205D949502", "TableTemplate")]
[FamilyWithLimitedAccess(FamilyAccessibility.NotAppendable)]
public interface ITableTemplate : ISingleFamilyFacade
{
    [FamilyProperty("DefaultCellStyle", "DefaultCellStyle", "TableTemplate")]
    TableCellStyle DefaultCellStyle { get; }

    [FamilyProperty("RowsBottomToTop", "TableRowsBottomToTop", "TableTemplate")]
    bool RowsBottomToTop { get; }

    [FamilyProperty("PageMode", "TablePageMode", "TableTemplate")]
    TablePageMode PageMode { get; }

    [FamilyProperty("PageMaxRows", "TablePageMaxRows", "TableTemplate")]
    int PageMaxRows { get; }

    /// <summary>
    /// Stored as a plain distance (the repository stores no optional distance); zero gives no limit.
    /// </summary>
    [FamilyProperty("PageMaxHeight", "TablePageMaxHeight", "TableTemplate")]
    Distance PageMaxHeight { get; }

    [FamilyProperty("DecimalSeparators", "DecimalSeparators", "TableTemplate")]
    string DecimalSeparators { get; }
}
