using System;

namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Данные выбора пункта контекстного меню элемента дерева.
    /// </summary>
    public sealed class MenuItemClickEventArgs : EventArgs
    {
        /// <summary>
        /// Создаёт данные выбора пункта для дерева, в котором открыто меню (или без дерева).
        /// </summary>
        public MenuItemClickEventArgs(ITreeControl? treeControl)
        {
            this.TreeControl = treeControl;
        }

        /// <summary>
        /// Дерево, в котором открыто меню, или null
        /// </summary>
        public ITreeControl? TreeControl { get; }
    }
}
