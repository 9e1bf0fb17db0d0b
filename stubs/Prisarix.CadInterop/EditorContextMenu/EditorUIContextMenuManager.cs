// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's editor context menu manager.
using System;
using System.Collections.Generic;

namespace Prisarix.CadInterop.EditorContextMenu
{
    /// <summary>
    /// Registers editor context menus on custom entity classes.
    /// </summary>
    public sealed class EditorUIContextMenuManager
    {
        private readonly List<MenuDescriptor> _menus = new();

        /// <summary>The menus attached now, in the order they were added.</summary>
        public IReadOnlyList<MenuDescriptor> Menus => _menus;

        /// <summary>Attaches a context menu to an entity class.</summary>
        public MenuDescriptor AddMenu(CadObjectDescriptor descriptor, IEditorUIContextMenu menu)
        {
            var menuDescriptor = new MenuDescriptor(descriptor ?? throw new ArgumentNullException(nameof(descriptor)),
                menu ?? throw new ArgumentNullException(nameof(menu)));
            _menus.Add(menuDescriptor);
            return menuDescriptor;
        }

        /// <summary>Detaches a context menu added before.</summary>
        public void RemoveMenu(MenuDescriptor menuDescriptor) => _menus.Remove(menuDescriptor);
    }
}
