using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// Creator-defined table blueprint. Defines structure (columns, sections, page mode) and defaults.
/// </summary>
/// <param name="DefaultCellStyle">Baseline cell style for all cells.</param>
/// <param name="RowsBottomToTop">Authoring row order; presentation may control visual order.</param>
/// <param name="PageMode">How the table is paginated.</param>
/// <param name="PageMaxRows">Maximum body rows per page in <see cref="TablePageMode.MaximizeByRows" />.</param>
/// <param name="PageMaxHeight">
/// Maximum body height per page in <see cref="TablePageMode.MaximizeByHeight" />, or
/// <see langword="null" /> for no explicit limit.
/// </param>
/// <param name="DecimalSeparators">Decimal separators used for the numbers in the cells.</param>
/// <param name="Columns">Ordered columns; column index = position in this collection.</param>
/// <param name="Sections">Ordered header sections; at least one required.</param>
/// <param name="TextStyles">Named text styles available to cells.</param>
public sealed record TableTemplate(
    TableCellStyle DefaultCellStyle,
    bool RowsBottomToTop,
    TablePageMode PageMode,
    int PageMaxRows,
    Distance? PageMaxHeight,
    string DecimalSeparators,
    ConstantList<TableTemplateColumn> Columns,
    ConstantList<TableTemplateSection> Sections,
    ConstantList<TableTemplateTextStyle> TextStyles);
