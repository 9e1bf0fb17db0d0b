/*
 * Builds the context-menu tree for a selection from a fixed, sorted set of commands. The commands
 * are sorted with their groups once, at construction. Each GetMenuItems call builds a fresh tree,
 * keeping only commands whose CanExecute accepts the selection, and places each one under the
 * submenu path given by its location. The nested node class pairs each created menu item with a
 * name-keyed child map, which is used to reuse submenus.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Sorter;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.ContextMenu;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ContextMenu;

public class ContextMenuDispatcher<T> : IContextMenuDispatcher<T> where T : class
{
    private readonly ConstantList<GroupedItem<IContextMenuCommand<T>>> _commands;
    private readonly IConcurrentExceptionLogger _exceptionLogger;

    protected internal ContextMenuDispatcher(IReadOnlyList<IContextMenuCommand<T>> commands, IConcurrentGroupedSorter<IContextMenuCommand<T>> sorter, IConcurrentExceptionLogger exceptionLogger)
    {
        Guard.ThrowIf.Argument.IsNull(commands, nameof(commands));
        Guard.ThrowIf.Argument.IsNull(sorter, nameof(sorter));
        Guard.ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));

        // Sorting happens once here, so the order and groups seen by every later menu build are
        // fixed at construction.
        _commands = sorter.SortWithGroups(commands.ToReadOnly());
        _exceptionLogger = exceptionLogger;
    }
    public IReadOnlyList<ContextMenuItemWithSubMenu> GetMenuItems(IReadOnlyList<T> items)
    {
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));

        var tree = BuildContextMenuTree(items);
        return tree.ContextMenuItemWithSubMenu.SubMenu;
    }

    private ContextMenuNode BuildContextMenuTree(IReadOnlyList<T> items)
    {
        // The root is only a container; callers receive its submenu items, never the root itself.
        var root = new ContextMenuNode(string.Empty);

        foreach (var groupedCommand in _commands)
        {
            if (groupedCommand.Item.CanExecute(items))
            {
                SetCommandToTree(groupedCommand, root,items);
            }
        }
        return root;
    }

    private void SetCommandToTree(GroupedItem<IContextMenuCommand<T>> groupedCommand, ContextMenuNode rootNode, IReadOnlyList<T> items)
    {
        var command = groupedCommand.Item;
        var parent = rootNode;
        var dict = rootNode.Children;
        // Each location name is one submenu level, matched by ordinal, case-sensitive key. For
        // example, the names Edit then Advanced reuse or create Edit, and under it Advanced. A new
        // submenu takes the location icon of the first command that creates it, and an empty name
        // list puts the command at the top level.
        foreach (var name in command.Location.Names)
        {
            if (!dict.TryGetValue(name, out var node))
            {
               node = new ContextMenuNode(name,icon:command.Location.Icon);
                dict[name] = node;
                parent.ContextMenuItemWithSubMenu.AddSubMenu(node.ContextMenuItemWithSubMenu);
            }

            dict = node.Children;
            parent = node;
        }

        var commandNode = new ContextMenuNode(command.Name,new ContextMenuCommandWrapper<T>(items,command,_exceptionLogger),command. Icon);
        parent.AddCommand(commandNode.ContextMenuItemWithSubMenu, groupedCommand.Group);
    }

    #region ContextMenuDispatcher.ContextMenuNode class

    private sealed class ContextMenuNode
    {

        public ContextMenuNode(string name, ICommandInvalidatable? command = null, System.Drawing.Bitmap? icon = null)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            ContextMenuItemWithSubMenu = new ContextMenuItemWithSubMenu(name, command,icon);
            Children = new ();
        }

        public ContextMenuItemWithSubMenu ContextMenuItemWithSubMenu { get; }

        public Dictionary<string, ContextMenuNode> Children { get; }

        private bool _hasCommands;
        private string? _lastCommandGroup;

        /// <summary>
        /// A separator is inserted before a command whose group differs from that of the previous
        /// command added to this node, never before the first. For example, groups A, A, B give A,
        /// A, separator, B. Submenus added directly by the tree walk do not affect this tracking.
        /// </summary>
        public void AddCommand(ContextMenuItemWithSubMenu commandItem, string group)
        {
            Guard.ThrowIf.Argument.IsNull(commandItem, nameof(commandItem));

            if (_hasCommands)
            {
                var equal = string.Equals(_lastCommandGroup, group, System.StringComparison.Ordinal);
                if (!equal)
                {
                    ContextMenuItemWithSubMenu.AddSubMenu(ContextMenuItemWithSubMenu.CreateSeparator());
                }
            }
            ContextMenuItemWithSubMenu.AddSubMenu(commandItem);
            _hasCommands = true;
            _lastCommandGroup = group;
        }
    }
    #endregion // ContextMenuDispatcher.ContextMenuNode class
}
