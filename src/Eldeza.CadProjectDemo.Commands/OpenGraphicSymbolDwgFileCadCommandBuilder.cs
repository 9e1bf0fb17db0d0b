/*
 * Offers the open-graphic-symbol-DWG menu item only when the selection is a single element graphic
 * symbol. The item uses the command name that OpenGraphicSymbolDwgFileCadCommand registers, so
 * choosing it runs that command.
 */
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.CadProjectDemo.Commands;

[MenuCommandBuilder]
internal sealed class OpenGraphicSymbolDwgFileCadCommandBuilder : CommandBuilderForTopLevelObjectsOnly
{
    public override string Name => nameof(OpenGraphicSymbolDwgFileCadCommandBuilder);

    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(
        SelectedCadObjectsCollection objects)
    {
        if (objects.IsSingleElementGraphicSymbol())
        {
            yield return new MenuCommand("ELDEZA_OPEN_GRAPHIC_SYMBOL_DWG_FILE",
                Strings.OpenGraphicSymbolDwgFile);
        }
    }
}
