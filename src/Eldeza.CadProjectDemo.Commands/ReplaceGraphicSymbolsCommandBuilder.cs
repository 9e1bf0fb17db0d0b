/*
 * Offers the replace-graphic-symbol context menu entry only when every selected object is an
 * element graphic symbol, using the id registered on ReplaceGraphicSymbolsCadCommand.
 */
using Eldeza.CadContextMenu.Attributes;
using System.Collections.Generic;

namespace Eldeza.CadProjectDemo.Commands
{
    using Eldeza.CadContextMenu.MenuCommandParameters;
    using Eldeza.CadContextMenu;
    using Eldeza.Editor.Basic.Events.Resources;

    [MenuCommandBuilder]
    public sealed class ReplaceGraphicSymbolsCommandBuilder :
        CommandBuilderForTopLevelObjectsOnly
    {
        /// <inheritdoc/>
        public override string Name => "ReplaceGraphicSymbolsCommandBuilder";

        /// <inheritdoc/>
        protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(SelectedCadObjectsCollection objects)
        {
            if(objects.AreAllElementGraphicSymbols())
            {
                // Mixed selections yield no entry; the id must match the command name in the
                // ProjectDocumentCadCommand attribute.
                yield return new MenuCommand("ELDEZA_REPLACE_GRAPHIC_SYMBOL",
                    Strings.ReplaceGraphicSymbol, null, (IMenuCommandParameters?)null);
            }
        }
    }
}
