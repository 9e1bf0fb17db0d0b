/*
 * Builds the CAD context menu for the current selection and sends a picked item on to its command.
 * Building the menu asks the shared menu builder for the supported commands and gives each one a
 * fresh index. It then fills the menu, nesting items in popups by their Parent label and letting a
 * tracker place separators between groups, and finally stores an index-to-command map. OnCommand
 * looks the chosen index up in that map, pushes any command parameters and queues the formatted
 * command name. The map is replaced on every build, so only indices from the latest menu resolve.
 */
using System.Collections.Generic;
using Eldeza.CadCommands;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.MenuCommands;
using Eldeza.CadPlatform.MenuCommands.Attributes;
using Prisarix.CadInterop.EditorContextMenu;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.CadPlatform.CadInteropServicesExtensions;

namespace Eldeza.CadContextMenu;

[CadContextMenuHandler]
sealed internal class CommonContextMenu : ICommonContextMenu
{
    private readonly IIndexFactory _indexFactory;
    private readonly IConcurrentMenuBuilder _menuBuilder;
    private readonly IConcurrentMenuCommandParametersManager _commandParametersManager;
    /// <summary>
    /// Starts empty, so OnCommand called before any menu has been built finds nothing and returns.
    /// </summary>
    private ConstantDictionary<uint, MenuCommand> _commands = ConstantDictionary<uint, MenuCommand>.Empty;

    public CommonContextMenu(IIndexFactory indexFactory, IConcurrentMenuBuilder menuBuilder, IConcurrentMenuCommandParametersManager commandParametersManager)
    {
        Guard.ThrowIf.Argument.IsNull(indexFactory);
        Guard.ThrowIf.Argument.IsNull(menuBuilder);
        Guard.ThrowIf.Argument.IsNull(commandParametersManager);
        _indexFactory = indexFactory;
        _menuBuilder = menuBuilder;
        _commandParametersManager = commandParametersManager;
    }

    public IContextMenu GetMenuContextForActualSelectionSet(CadEnvironment cadEnvironment)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
        var supportedCommands = GetSupportedCommands(cadEnvironment);
        var menu = cadEnvironment.ContextMenuFactory.Create();
        PopulateMenu(menu, supportedCommands);
        // The map is filled from the same list that populated the menu, so every item index shown
        // in the menu has an entry.
        var builder = ConstantDictionary.CreateBuilder<uint, MenuCommand>(supportedCommands.Count);
        foreach (var (index, command, _) in supportedCommands)
        {
            builder.Add(index, command);
        }
        // The reference is swapped as a whole, so indices that belong only to an earlier menu no
        // longer resolve.
        _commands = builder.MoveToConstant();
        return menu;
    }

    private IReadOnlyList<IndexedMenuCommand> GetSupportedCommands(CadEnvironment cadEnvironment)
    {
        var activeDocument = cadEnvironment.DocManager.ActiveDocument();
        // Throws when no document is active, so no menu is built without one.
        Guard.ThrowIf.Precondition.Failed(activeDocument is not null, "Active document is null");
        SelectionSet selectionSet = default;
        activeDocument.SelectionSetManager.GetSelectionSet(out selectionSet);
        var database = activeDocument.Database;
        // Builders receive the database id and the layer names available in that database, read
        // through the open-object service.
        var parameters = new MenuCommandDocumentParameters(((CadDatabaseReadonlyCookie)database).Id, database.GetAvailableLayersNames(cadEnvironment.OpenCadObjectService));
        var supportedCommands = _menuBuilder.GetSupportedContextMenuCommands(cadEnvironment.OpenCadObjectService, selectionSet, parameters);
        var result = new List<IndexedMenuCommand>(supportedCommands.Count);
        foreach (var command in supportedCommands)
        {
            // Each command gets a new index from the factory; this index becomes the menu item id
            // that OnCommand later receives.
            result.Add(new IndexedMenuCommand(_indexFactory.Next(), command.Command, command.Group));
        }
        return result;
    }

    private static void PopulateMenu(IContextMenu menu, IReadOnlyList<IndexedMenuCommand> commands)
    {
        // Popups are keyed by parent label, so commands that share a Parent go into one submenu.
        // Trackers are kept per menu, so the top level and each popup place separators on their
        // own.
        var popups = new Dictionary<string, IContextMenu>();
        var trackers = new Dictionary<IContextMenu, MenuGroupTracker>();
        foreach (var (index, command, group) in commands)
        {
            var targetMenu = ResolveTargetMenu(command.Parent, menu, popups);
            if (!trackers.TryGetValue(targetMenu, out var tracker))
            {
                tracker = new MenuGroupTracker();
                trackers[targetMenu] = tracker;
            }
            // The tracker for this particular menu decides from the group whether a separator goes
            // before the item.
            tracker.AppendSeparatorIfNeeded(targetMenu, group);
            targetMenu.AppendMenuItem(index, command.Label);
        }
    }

    private static IContextMenu ResolveTargetMenu(string? parent, IContextMenu topLevelMenu, Dictionary<string, IContextMenu> popups)
    {
        // A null or empty Parent puts the item directly on the top-level menu.
        if (string.IsNullOrEmpty(parent))
        {
            return topLevelMenu;
        }

        if (!popups.TryGetValue(parent, out var popup))
        {
            // The popup is appended at the point where the first command with this parent appears.
            popup = topLevelMenu.AppendPopupMenuItem(parent);
            popups[parent] = popup;
        }

        return popup;
    }

    public void OnCommand(CadEnvironment cadEnvironment, uint cmdIndex)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
        // An unknown index is ignored silently.
        if (!_commands.TryGetValue(cmdIndex, out var command))
        {
            return;
        }
        var docManager = cadEnvironment.DocManager;
        if (command.Parameters is not null)
        {
            // Parameters are pushed before the command string is queued; commands without
            // parameters push nothing.
            _commandParametersManager.PushParameters(command.Parameters);
        }
        docManager.SendStringToExecute(CommandHelper.Format(command.CommandName), true, false, true);
    }
}
