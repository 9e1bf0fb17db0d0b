/*
 * Menu command builder for the variant that turns off resizing of element graphic symbols. It
 * reuses ResizeGraphicSymbolsCommandBuilder and supplies its name, its CAD command name and a
 * label built around the given check symbol. AlreadyApplied reports true when the representation's
 * ResizeToFit is false, that is, when symbols are already set not to resize.
 */
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadViewDocuments;
using EventStrings = Eldeza.Editor.Basic.Events.Resources.Strings;

namespace Eldeza.CadProjectDemo.Commands;

[MenuCommandBuilder]
internal sealed class DoNotResizeGraphicSymbolsCadCommandBuilder : ResizeGraphicSymbolsCommandBuilder
{
    /// <inheritdoc />
    public override string Name => nameof(DoNotResizeGraphicSymbolsCadCommandBuilder);

    /// <inheritdoc />
    protected override string CadCommandName => CadCommandNames.DoNotResizeGraphicSymbolsCadCommandName;

    /// <inheritdoc />
    protected override string GetLabel(string checkSymbol)
    {
        Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));

        return EventStrings.DoNotResizeGraphicSymbol(checkSymbol);
    }

    /// <inheritdoc />
    protected override bool AlreadyApplied(ElementGraphicSymbolViewRepresentation representation)
    {
        Guard.ThrowIf.Argument.IsNull(representation, nameof(representation));

        return representation is not null && representation.ResizeToFit is false;
    }
}
