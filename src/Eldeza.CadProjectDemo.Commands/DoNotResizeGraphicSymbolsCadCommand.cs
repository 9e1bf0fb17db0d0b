/*
 * A document command that hands both the selection of graphic symbols and their resizing to an
 * injected resizer, always with the same parameters: false and the MatchObjectDimensions mode. It
 * keeps no state beyond the resizer, and CanExecute places no conditions on running.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadViewDocuments;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadCommands.Attributes;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadProjectDemo.Commands;

[ProjectDocumentCadCommand(
    "ELDEZA_COMMON",
    CadCommandNames.DoNotResizeGraphicSymbolsCadCommandName,
    typeof(DoNotResizeGraphicSymbolsCommandDescriptionProvider),
    ModalCadCommandType.Available)]
public sealed partial class DoNotResizeGraphicSymbolsCadCommand : IProjectDocumentCommand
{
    /// <summary>
    /// Performs the selection and the resize of graphic symbols.
    /// </summary>
    private readonly IConcurrentGraphicSymbolResizer _graphicSymbolResizer;

    public DoNotResizeGraphicSymbolsCadCommand(IConcurrentGraphicSymbolResizer graphicSymbolResizer)
    {
        // The null check runs before the field is set, so no command instance ever holds a null
        // resizer.
        Guard.ThrowIf.Argument.IsNull(graphicSymbolResizer, nameof(graphicSymbolResizer));
        _graphicSymbolResizer = graphicSymbolResizer;
    }

    /// <summary>
    /// Selection and resizing happen inside the resizer; this method only passes the parameters
    /// along.
    /// </summary>
    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
        Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));

        // Nothing from the resizer is returned or awaited, so the task below is already complete
        // whatever the user selected.
        _graphicSymbolResizer.SelectAndResizeGraphicSymbols(provider.CadEnvironment, parameters,
            new GraphicSymbolResizeParameters(false,GraphicSymbolResizeMode.MatchObjectDimensions ));

        return CadTask.CompletedTask;
    }

    /// <inheritdoc />
    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
    {
        // The error string is empty because the method never refuses, unlike the validator-based
        // check in the connection-point commands.
        errorString = string.Empty;

        return true;
    }
}
