/*
 * Describes the copy-group menu entry: a constant Id, a caption from the visualization Strings
 * resource and the common copy image.
 */
namespace Eldeza.TableView.Visualization.Implementation.ContextMenu
{
    using System.Drawing;
    using Eldeza.ClientUI.CommonControls.Resources;
    using Eldeza.ContextMenu;
    using Strings = Eldeza.TableView.Visualization.Resources.Strings;
    using Eldeza.TableView.Visualization.Resources;
    using Eldeza.TableView.Visualization.TreeItems;

    public sealed class TableViewCopyGroupContextMenuCommandDescriptor :
        IContextMenuCommandDescriptor<ITableViewTreeItem>
    {
        /// <inheritdoc/>
        public string Id => "TableViewCopyGroupContextMenuCommand";

        /// <summary>
        /// The alias makes Strings mean the visualization resource class, so CopyGroup is looked up
        /// there.
        /// </summary>
        public string Name => Strings.CopyGroup;

        public Bitmap Icon => Images.Copy;

        /// <summary>
        /// Created once per descriptor and kept for its lifetime.
        /// </summary>
        public ILocation Location { get; } = new RootLocation();
    }
}
