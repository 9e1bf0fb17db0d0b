using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Render;

/// <summary>
/// Шаблон реестра документации и строки-разделители между секциями.
/// </summary>
internal sealed record DocumentationRegisterTemplateSplit(
    TableTemplate Template,
    ConstantList<TableRenderRow> SectionSeparatorRows);
