/*
 * Implements the CAD command ELDEZA_RESIZE_GRAPHIC_SYMBOL_TO_MATCH_OBJECT_DIMENSIONS, the name
 * issued by the matching menu builder. InvokeAsync passes the environment and document parameters
 * to the shared graphic symbol resizer with the MatchObjectDimensions mode, and the resizer
 * performs the selection and the resizing. CanExecute never refuses the command.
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
    "ELDEZA_RESIZE_GRAPHIC_SYMBOL_TO_MATCH_OBJECT_DIMENSIONS",
    typeof( ResizeGraphicSymbolsToMatchObjectDimensionsCommandDescriptionProvider ),
    ModalCadCommandType.Automodal
)]
public sealed class ResizeGraphicSymbolsToMatchObjectDimensionsCadCommand : IProjectDocumentCommand
{
    /// <summary>
    /// Shared with the connection-points command, which differs only in the resize mode it passes.
    /// </summary>
    private readonly IConcurrentGraphicSymbolResizer _graphicSymbolResizer;

    public ResizeGraphicSymbolsToMatchObjectDimensionsCadCommand( IConcurrentGraphicSymbolResizer? graphicSymbolResizer )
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

        // MatchObjectDimensions is the mode the corresponding menu builder tests when deciding
        // whether to show its check mark.
        _graphicSymbolResizer.SelectAndResizeGraphicSymbols
        (
            provider.CadEnvironment,
            parameters,
            new GraphicSymbolResizeParameters( true, ModelsRepository.BasicData.GraphicSymbolResizeMode.MatchObjectDimensions )
        );

        // Returns an already-completed task; the resizer's work is not awaited here.
        return CadTask.CompletedTask;
    }

    /// <summary>
    /// The error string is always empty and the result is always true, so nothing blocks the
    /// command at this point.
    /// </summary>
    public bool CanExecute( ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString )
    {
        errorString = string.Empty;

        return true;
    }
}
