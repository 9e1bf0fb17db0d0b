using Eldeza.ModelsRepository.DataCache.Documentation;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.Render;

/// <summary>
/// Данные строки реестра листов.
/// </summary>
internal static class SheetRegisterEntryExtensions
{
    /// <summary>
    /// Преобразует элемент реестра в строку таблицы.
    /// </summary>
    public static TableViewDocumentRow ToRow(this SheetRegisterEntry entry)
    {
        // Column order is number, title, note.
        return TableViewDocumentRow.CreateDataRow(ConstantList.Create(
            entry.Number,
            entry.Title,
            entry.Note));
    }
}
