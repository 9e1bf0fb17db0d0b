using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.Tables;

namespace Eldeza.TableView.ProfileDataBuilding;

/// <summary>
/// The table template families of one product, as the template builder reads them: the roots and
/// the columns, rows, cells, merged regions and text styles that name a root as their template.
/// </summary>
public sealed record TableTemplateBuildInput(IReadOnlyList<ITableTemplate> Roots,
                                             IReadOnlyList<ITableTemplateColumn> Columns,
                                             IReadOnlyList<ITableTemplateRow> Rows,
                                             IReadOnlyList<ITableTemplateCell> Cells,
                                             IReadOnlyList<ITableTemplateMergedRegion> MergedRegions,
                                             IReadOnlyList<ITableTemplateTextStyle> TextStyles);
