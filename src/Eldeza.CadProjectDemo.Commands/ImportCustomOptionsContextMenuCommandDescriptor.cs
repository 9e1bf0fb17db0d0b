/*
 * Supplies the id, icon and display name of the context-menu entry that starts the custom-options
 * import.
 */
using System.Drawing;
using Eldeza.ContextMenu;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands;

public sealed class ImportCustomOptionsContextMenuCommandDescriptor : ImportToProjectContextMenuCommandBaseDescriptor
{
    /// <summary>
    /// The executor's ContextMenuCommand attribute links it to this descriptor through its type.
    /// </summary>
    public override String Id => "ImportCustomOptionsContextMenuCommand";
    public override Bitmap Icon { get; } = Images.ImportCustomOptions;
    public override String Name { get; } = Strings.ImportCustomOptions;
}
