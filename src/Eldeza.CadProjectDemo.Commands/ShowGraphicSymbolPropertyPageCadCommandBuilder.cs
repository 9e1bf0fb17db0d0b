/*
 * Adds the show-graphic-symbol-property-page menu item only when the selection is a single graphic
 * symbol, and emits the command name the matching command registers.
 */
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands;

[MenuCommandBuilder]
internal sealed class ShowGraphicSymbolPropertyPageCadCommandBuilder : CommandBuilderForTopLevelObjectsOnly {

    public override string Name => nameof(ShowGraphicSymbolPropertyPageCadCommandBuilder);

    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(SelectedCadObjectsCollection objects) {
        if (objects.IsSingleGraphicSymbol()) {
            yield return new MenuCommand("ELDEZA_SHOW_GRAPHIC_SYMBOL_PROPERTY_PAGE", Strings.ShowGraphicSymbolPropertyPage);
        }
    }
}
