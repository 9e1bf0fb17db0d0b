/*
 * Describes a project explorer tree item context menu command with a fixed id, placed at the root
 * location under the localized ReplaceParametricGraphic name.
 */
using System.Drawing;

namespace Eldeza.CadProjectDemo.Commands
{
    using Eldeza.ContextMenu;
    using Eldeza.ProjectExplorer.ViewModels.ContextMenu;

    using Resources;

    internal sealed class ReplaceParametricGraphicMenuCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
    {
        public override string Id
        {
            get
            {
                return "ReplaceParametricGraphicMenuCommand";
            }
        }

        public override ILocation Location
        {
            get
            {
                // A new RootLocation is returned on every access.
                return new RootLocation();
            }
        }

        public override string Name
        {
            get
            {
                return Strings.ReplaceParametricGraphic;
            }
        }

        /// <summary>
        /// The initializer reads the bitmap once per descriptor instance, and every access returns
        /// that same Bitmap.
        /// </summary>
        public override Bitmap Icon { get; } = Images.ImportGraphicsFromDwg;
    }
}
