/*
 * Builds context menus for template tree rows. The single-row overload filters a fixed table of
 * add-module, disconnect and delete entries by the row's state. The multi-row overload reuses it
 * for one row and otherwise offers only disconnect. Every entry runs its action through
 * commands.RunFromMenu.
 */
#nullable enable

using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Platform;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

internal static class TemplateTreeMenu
{
    /// <summary>
    /// Команды контекстного меню строки дерева шаблона.
    /// В режиме только для чтения меню пустое.
    /// </summary>
    public static List<ContextMenuCommandItem> Of(
        ITemplateTreeRow row,
        ITemplateTreeCommands commands,
        bool isReadOnly)
    {
        Guard.ThrowIf.Argument.IsNull(row);
        Guard.ThrowIf.Argument.IsNull(commands);

        // Each item is created lazily, so only included entries are built, and the order of the
        // table fixes the menu order: add module, disconnect, delete.
        return isReadOnly
            ? new List<ContextMenuCommandItem>()
            : (from entry in new (bool Include, Func<ContextMenuCommandItem> Item)[]
               {
                   // Модуль можно добавить только там, где есть куда его поместить.
                   (row.ModuleHost is not null,
                        () => Entry(commands, "_addModule",
                            AsuDbLocalizationDictionary.ДобавитьМодуль,
                            Images.Add,
                            commands.AddModule)),
                   // Команда есть только там, где что-то подключено.
                   (row.CanDisconnect,
                        () => Entry(commands, "_disconnect",
                            AsuDbLocalizationDictionary.Отключить,
                            Images.Load,
                            commands.Disconnect)),
                   (row.Module is not null,
                        () => Entry(commands, "_delete",
                            PlatformLocalizationDictionary.Удалить,
                            Images.Remove,
                            commands.DeleteModule)),
               }
               where entry.Include
               select entry.Item()).ToList();
    }

    /// <summary>
    /// Меню для нескольких выбранных строк. Для одной — обычное меню строки;
    /// для нескольких — только отключение, и лишь когда его допускает каждая.
    /// </summary>
    public static List<ContextMenuCommandItem> Of(
        ImmutableArray<IItem> rows,
        ITemplateTreeCommands commands,
        bool isReadOnly)
    {
        Guard.ThrowIf.Argument.IsNull(commands);

        // One selected template row gets the full row menu. If that single item is not a template
        // row, it falls through to the check below, which fails and returns an empty menu.
        if (rows.Length == 1 && rows[0] is ITemplateTreeRow single)
            return Of(single, commands, isReadOnly);

        // The empty check is needed because All returns true on an empty array, which would
        // otherwise offer disconnect with nothing selected.
        if (!isReadOnly && !rows.IsEmpty &&
            rows.All(item => item is ITemplateTreeRow row && row.CanDisconnect))
        {
            return
            [
                Entry(commands, "_disconnect",
                    AsuDbLocalizationDictionary.Отключить,
                    Images.Load,
                    commands.Disconnect),
            ];
        }

        return [];
    }

    /// <summary>
    /// The menu callback ignores its argument and passes the command to RunFromMenu instead of
    /// calling it directly.
    /// </summary>
    private static ContextMenuCommandItem Entry(
        ITemplateTreeCommands commands,
        string name,
        Enum text,
        Images image,
        Action command) =>
        new(name, text, image, _ => commands.RunFromMenu(command));
}
