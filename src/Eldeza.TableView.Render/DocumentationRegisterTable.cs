/*
 * Intermediate register table. Rows replace the template's placeholder row. SectionSeparators maps
 * a row index within each data section to the rows inserted before that row.
 */
using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Render;

public sealed record DocumentationRegisterTable(
    TableTemplate Template,
    ConstantList<TableViewDocumentRow> Rows,
    ConstantDictionary<int, ConstantList<TableRenderRow>> SectionSeparators);
