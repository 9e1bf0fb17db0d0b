// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's context menu.
using System;
using System.Collections.Generic;

namespace Prisarix.CadInterop.EditorContextMenu
{
    /// <summary>
    /// A context menu kept in memory.
    /// </summary>
    internal sealed class ContextMenu : IContextMenu
    {
        private readonly List<ContextMenuItem> _items = new();

        public IReadOnlyList<ContextMenuItem> Items => _items;

        public void AppendMenuItem(uint index, string label)
        {
            _items.Add(new ContextMenuItem(index, label ?? throw new ArgumentNullException(nameof(label)), null));
        }

        public IContextMenu AppendPopupMenuItem(string label)
        {
            var popup = new ContextMenu();
            _items.Add(new ContextMenuItem(0, label ?? throw new ArgumentNullException(nameof(label)), popup));
            return popup;
        }

        public void AppendSeparator()
        {
            _items.Add(new ContextMenuItem(0, null, null));
        }
    }
}
