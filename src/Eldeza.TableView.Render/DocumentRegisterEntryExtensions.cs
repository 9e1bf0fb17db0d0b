using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Render;

/// <summary>
/// Данные строки документационного реестра.
/// </summary>
internal static class DocumentRegisterEntryExtensions
{
    /// <summary>
    /// Преобразует элемент реестра в строку таблицы.
    /// </summary>
    public static TableViewDocumentRow ToRow(this DocumentRegisterEntry entry)
    {
        // Column order is designation, title, note; the title column has index 1, which the title
        // insertion in the reference and attached documents builder relies on.
        return TableViewDocumentRow.CreateDataRow(ConstantList.Create(
            entry.Designation,
            entry.Title,
            entry.Note));
    }
}
