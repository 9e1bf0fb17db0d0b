using Eldeza.CadExportToDwg.Commands.Tables;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.TableView.Render;

namespace Eldeza.CadExportToDwg.Commands.TableReferences;

/// <summary>
///     Формирует структуру содержимого таблиц проецирования. Безопасен при обращении из различных потоков.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
sealed class ConcurrentTableViewExportStructureComposer : IConcurrentTableExportStructureComposer<TableViewExportContent>
{
    readonly IConcurrentTableRenderStructureComposer _composer;

    /// <summary>
    ///     Конструктор.
    /// </summary>
    /// <param name="composer"> Формирует структуру представления таблицы на виде модели.</param>
    public ConcurrentTableViewExportStructureComposer(IConcurrentTableRenderStructureComposer composer)
    {
        Guard.ThrowIf.Argument.IsNull(composer, nameof(composer));
        _composer = composer;
    }

    /// <summary>
    ///     Создаёт структуру содержимого таблицы.
    /// </summary>
    /// <param name="input"> Исходные данные.</param>
    /// <returns>Структура содержимого таблицы.</returns>
    public TableRenderStructure Compose(TableViewExportContent input)
    {
        Guard.ThrowIf.Argument.IsNull(input, nameof(input));
        // Only Template and Rows are passed on; nothing else in the input affects the structure.
        return _composer.Compose(new TableComposeInput(input.Template, input.Rows));
    }
}
