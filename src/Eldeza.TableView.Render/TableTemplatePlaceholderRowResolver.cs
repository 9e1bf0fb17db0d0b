using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Render;

/// <summary>
/// Находит строку-заглушку шаблона, на место которой встают строки документа.
/// </summary>
internal static class TableTemplatePlaceholderRowResolver
{
    /// <summary>
    /// Возвращает адрес первой строки первой секции данных, или <see langword="null" />, если такой строки нет.
    /// </summary>
    public static TableTemplatePlaceholderRowAddress? Resolve(ConstantList<TableTemplateSection> sections)
    {
        for (var sectionIndex = 0; sectionIndex < sections.Count; sectionIndex++)
        {
            if (sections[sectionIndex].Kind == TableSectionKind.Data && sections[sectionIndex].Rows.Count > 0)
                return new TableTemplatePlaceholderRowAddress(sectionIndex, 0);
        }

        return null;
    }
}
