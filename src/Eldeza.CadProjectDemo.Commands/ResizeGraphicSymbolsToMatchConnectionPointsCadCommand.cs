/*
 * Implements the CAD command ELDEZA_RESIZE_GRAPHIC_SYMBOL_TO_MATCH_CONNECTION_POINTS, the name
 * issued by the matching menu builder. InvokeAsync hands the environment and document parameters
 * to the shared graphic symbol resizer together with the MatchConnectionPoints mode, and the
 * resizer does both the selection and the resizing. CanExecute performs no checks, so the command
 * is always reported as available.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadProjectDemo.Commands;

[ProjectDocumentCadCommand
(
    "ELDEZA_COMMON",
    "ELDEZA_RESIZE_GRAPHIC_SYMBOL_TO_MATCH_CONNECTION_POINTS",
    typeof( ResizeGraphicSymbolsToMatchConnectionPointsCommandDescriptionProvider ),
    ModalCadCommandType.Automodal
)]
public sealed class ResizeGraphicSymbolsToMatchConnectionPointsCadCommand : IProjectDocumentCommand
{
    /// <summary>
    /// Shared with the object-dimensions command, which differs only in the resize mode it passes.
    /// </summary>
    private readonly IConcurrentGraphicSymbolResizer _graphicSymbolResizer;

    public ResizeGraphicSymbolsToMatchConnectionPointsCadCommand( IConcurrentGraphicSymbolResizer? graphicSymbolResizer )
    {
        Guard.ThrowIf.Argument.IsNull( graphicSymbolResizer, nameof( graphicSymbolResizer ) );

        _graphicSymbolResizer = graphicSymbolResizer;
    }

    /// <summary>
    /// Parameters are guarded before the provider, so a call with both null reports parameters.
    /// </summary>
    public CadTask InvokeAsync( CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters? parameters )
    {
        Guard.ThrowIf.Argument.IsNull( parameters,  nameof( parameters  ) );
        Guard.ThrowIf.Argument.IsNull( provider,    nameof( provider    ) );

        // The MatchConnectionPoints mode passed here is the mode the menu builder tests before
        // showing its check mark.
        _graphicSymbolResizer.SelectAndResizeGraphicSymbols
        (
            provider.CadEnvironment,
            parameters,
            new GraphicSymbolResizeParameters( true, ModelsRepository.BasicData.GraphicSymbolResizeMode.MatchConnectionPoints )
        );

        // Completes at once; this method does not await the resizer's work.
        return CadTask.CompletedTask;
    }

    /// <summary>
    /// No validation happens here: the error string is always empty and the result is always true.
    /// </summary>
    public bool CanExecute( ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString )
    {
        errorString = string.Empty;

        return true;
    }
}
