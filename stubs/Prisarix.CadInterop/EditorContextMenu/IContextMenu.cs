// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a context menu the host shows.
using System.Collections.Generic;

namespace Prisarix.CadInterop.EditorContextMenu
{
    /// <summary>
    /// A context menu built for the host's editor: items, popups and separators in the order they
    /// are appended.
    /// </summary>
    public interface IContextMenu
    {
        /// <summary>
        /// What was appended, in order.
        /// </summary>
        IReadOnlyList<ContextMenuItem> Items { get; }

        /// <summary>
        /// Appends an item; choosing it hands <paramref name="index"/> to the menu's OnCommand.
        /// </summary>
        void AppendMenuItem(uint index, string label);

        /// <summary>
        /// Appends a popup item and returns the popup's menu.
        /// </summary>
        IContextMenu AppendPopupMenuItem(string label);

        void AppendSeparator();
    }
}
