/*
 * Describes the context menu entry for importing components to the project: its identifier,
 * localized name and icon.
 */
using System.Drawing;
using Eldeza.ContextMenu;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands;

public sealed class ImportComponentsToProjectContextMenuCommandDescriptor : ImportToProjectContextMenuCommandBaseDescriptor
{
    public override string Id => "ImportComponentsContextMenuCommand";

    public override string Name { get; } = Strings.ImportToProject;

    public override Bitmap Icon { get; } = Images.ImportToProject;
}
