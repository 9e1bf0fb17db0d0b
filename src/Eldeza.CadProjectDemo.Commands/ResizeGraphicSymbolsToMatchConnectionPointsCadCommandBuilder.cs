/*
 * Supplies the connection-points variant to the shared resize menu base. It sets the issued
 * command name and the localized label, and counts a symbol as already resized when ResizeToFit is
 * set with the MatchConnectionPoints mode.
 */
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadViewDocuments;
using Eldeza.Editor.Basic.Events;

namespace Eldeza.CadProjectDemo.Commands;

[MenuCommandBuilder]
internal sealed class ResizeGraphicSymbolsToMatchConnectionPointsCadCommandBuilder : ResizeGraphicSymbolsCommandBuilder
{
    public override string Name => "ResizeGraphicSymbolsToMatchConnectionPointsCadCommandBuilder";

    protected override string CadCommandName => "ELDEZA_RESIZE_GRAPHIC_SYMBOL_TO_MATCH_CONNECTION_POINTS";

    /// <summary>
    /// checkSymbol is either the check mark prefix or an empty string from the base, and the
    /// localized format places it in the label.
    /// </summary>
    protected override string GetLabel( string checkSymbol )
    {
        Guard.ThrowIf.Argument.IsNull( checkSymbol, nameof( checkSymbol ) );

        return Editor.Basic.Events.Resources.Strings.ResizeGraphicSymbolToMatchConnectionPoints( checkSymbol );
    }

    /// <summary>
    /// A symbol set to fit object dimensions reads as not applied here, so at most one of the two
    /// resize entries is marked for the same symbols.
    /// </summary>
    protected override bool AlreadyApplied( ElementGraphicSymbolViewRepresentation? representation )
    {
        Guard.ThrowIf.Argument.IsNull( representation, nameof( representation ) );

        return representation != null &&
               representation.ResizeToFit &&
               representation.ResizeMode == ModelsRepository.BasicData.GraphicSymbolResizeMode.MatchConnectionPoints;
    }
}
