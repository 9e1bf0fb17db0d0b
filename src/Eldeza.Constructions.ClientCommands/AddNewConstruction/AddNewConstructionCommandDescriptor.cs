/*
 * Describes a context-menu entry for project explorer tree items. It has a fixed id, a root
 * location, and a name and icon that are read from the resources once for each instance.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using System.Drawing;

namespace Eldeza.Constructions.ClientCommands.AddNewConstruction
{
    internal sealed class AddNewConstructionCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
    {
        public override string Id => "AddNewConstructionCommand";

        public override ILocation Location { get; } = new RootLocation();

        public override string Name { get; } = Resources.Strings.AddNewConstructionMenuItem;

        public override Bitmap Icon { get; } = Resources.Images.AddNewConstruction;
    }
}
