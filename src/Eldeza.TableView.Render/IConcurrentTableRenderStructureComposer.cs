using Eldeza.ModelsRepository.BasicData.Tables;

namespace Eldeza.TableView.Render;

/// <summary>
/// Компонует структуру отрисовки таблицы из её шаблона.
/// </summary>
public interface IConcurrentTableRenderStructureComposer
{
    /// <summary>
    /// Компонует таблицу, заполняя строку-заглушку шаблона строками документа.
    /// </summary>
    TableRenderStructure Compose(TableComposeInput input);

    /// <summary>
    /// Компонует таблицу по шаблону как он есть, без строк документа.
    /// </summary>
    TableRenderStructure ComposeAsCaptured(TableTemplate template);
}
