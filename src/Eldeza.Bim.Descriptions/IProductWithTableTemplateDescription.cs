using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// Product shape of a table template: its root templates with their columns, rows, cells, merged
/// regions and text styles.
/// </summary>
[ProductDescription]
public interface IProductWithTableTemplateDescription : IProductDescription
{
    IReadOnlyList<ITableTemplate> Roots { get; }

    IReadOnlyList<ITableTemplateColumn> Columns { get; }

    IReadOnlyList<ITableTemplateRow> Rows { get; }

    IReadOnlyList<ITableTemplateCell> Cells { get; }

    IReadOnlyList<ITableTemplateMergedRegion> MergedRegions { get; }

    IReadOnlyList<ITableTemplateTextStyle> TextStyles { get; }
}
