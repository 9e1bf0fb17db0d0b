/*
 * Supplies the object-dimensions variant to the shared resize menu base. It sets the issued
 * command name and the localized label, and counts a symbol as already resized when ResizeToFit is
 * set with the MatchObjectDimensions mode.
 */
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadViewDocuments;
using Eldeza.Editor.Basic.Events;

namespace Eldeza.CadProjectDemo.Commands;

[MenuCommandBuilder]
internal sealed class ResizeGraphicSymbolsToMatchObjectDimensionsCadCommandBuilder : ResizeGraphicSymbolsCommandBuilder
{
    public override string Name => "ResizeGraphicSymbolsToMatchObjectDimensionsCadCommandBuilder";

    protected override string CadCommandName => "ELDEZA_RESIZE_GRAPHIC_SYMBOL_TO_MATCH_OBJECT_DIMENSIONS";

    /// <summary>
    /// The base passes either the check mark prefix or an empty string, and the localized format
    /// places it in the label.
    /// </summary>
    protected override string GetLabel( string checkSymbol )
    {
        Guard.ThrowIf.Argument.IsNull( checkSymbol, nameof( checkSymbol ) );

        return Editor.Basic.Events.Resources.Strings.ResizeGraphicSymbolToMatchObjectDimensions( checkSymbol );
    }

    /// <summary>
    /// A symbol set to match connection points is not counted as applied here, even though
    /// ResizeToFit is set.
    /// </summary>
    protected override bool AlreadyApplied( ElementGraphicSymbolViewRepresentation? representation )
    {
        Guard.ThrowIf.Argument.IsNull( representation, nameof( representation ) );

        return representation != null &&
               representation.ResizeToFit &&
               representation.ResizeMode == ModelsRepository.BasicData.GraphicSymbolResizeMode.MatchObjectDimensions;
    }
}
