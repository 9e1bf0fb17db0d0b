/*
 * Event payload carrying the clicked ViewItem; the constructor rejects null, so subscribers can
 * rely on ViewItem being set.
 */
namespace Eldeza.ProjectExplorer.ViewModels.MouseClickHandling
{
    using System;
    using Eldeza.ProjectExplorer.ViewModels.TreeItems;

    public sealed class ViewItemClickEventArgs : EventArgs
    {
        public ViewItemClickEventArgs(ViewItem viewItem)
        {
            global::Guard.ThrowIf.Argument.IsNull(viewItem, nameof(viewItem));

            this.ViewItem = viewItem;
        }

        public ViewItem ViewItem { get; }
    }
}
