/*
 * Provides shared menu logic for the resize-graphic-symbol commands. When every selected object is
 * an element graphic symbol, it yields one entry under the ResizeGraphicSymbol parent menu.
 * Subclasses supply the command name, the label text and the test for whether their resize mode is
 * already applied. The label gets a check mark only when that test holds for every selected
 * object.
 */
using System.Collections.Generic;
using System.Linq;

using Prisarix.CadInterop.Objects;

using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadViewDocuments;

namespace Eldeza.CadProjectDemo.Commands;

internal abstract class ResizeGraphicSymbolsCommandBuilder : CommandBuilderForTopLevelObjectsOnly
{
    protected abstract string CadCommandName { get; }

    protected abstract string GetLabel( string checkSymbol );

    protected abstract bool AlreadyApplied( ElementGraphicSymbolViewRepresentation representation );

    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal( SelectedCadObjectsCollection objects )
    {
        if ( objects.AreAllElementGraphicSymbols() )
        {
            // Example: with three symbols selected, two already in this mode and one not, All is
            // false and the label has no mark.
            string checkSymbol  = objects.CadDbObjects.All( AlreadyApplied ) ? "✓ " : string.Empty;
            string label        = GetLabel( checkSymbol );

            yield return
                new MenuCommand
                (
                    commandName:        CadCommandName,
                    label:              label,
                    parent:             Editor.Basic.Events.Resources.Strings.ResizeGraphicSymbol
                );
        }
    }

    /// <summary>
    /// Objects without an ElementGraphicSymbolViewRepresentation count as not applied, so one such
    /// object removes the check mark.
    /// </summary>
    private bool AlreadyApplied( ICadDbObject cadDbObject )
    {
        if ( !ViewRepresentationProvider.TryGetViewRepresentation( cadDbObject, out ElementGraphicSymbolViewRepresentation? representation ) )
            return false;

        return AlreadyApplied( representation );
    }
}
