/*
 * Handles the ELDEZA_OPEN_GRAPHIC_SYMBOL_DWG_FILE command. It asks the user to pick an element
 * graphic symbol, checks that the symbol's DWG file exists on disk, and opens that file as a
 * document in the application context. A missing file raises a warning notification instead. Every
 * path returns an already completed CadTask, so all the work happens synchronously inside
 * InvokeAsync.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.EventBroker;
using Eldeza.Notification;
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// This command name must match the one yielded by OpenGraphicSymbolDwgFileCadCommandBuilder, which
/// links that context menu item to this command.
/// </summary>
[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_OPEN_GRAPHIC_SYMBOL_DWG_FILE",
    typeof(OpenGraphicSymbolDwgFileCommandDescriptionProvider), ModalCadCommandType.Supplementary)]
internal sealed class OpenGraphicSymbolDwgFileCadCommand : IProjectDocumentCommand
{
    private readonly IConcurrentGraphicSymbolSelector _graphicSymbolSelector;
    private readonly IConcurrentEventPublisher        _eventPublisher;

    public OpenGraphicSymbolDwgFileCadCommand(IConcurrentGraphicSymbolSelector graphicSymbolSelector,
        IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(graphicSymbolSelector);

        _graphicSymbolSelector = graphicSymbolSelector;
        _eventPublisher        = eventPublisher;
    }

    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);

        // When selection fails, the command ends without any message.
        if (!_graphicSymbolSelector.TrySelectElementGraphicSymbol(provider.CadEnvironment, parameters, Strings.SelectGraphicSymbolToOpenDWGFile, out ElementGraphicSymbolViewRepresentation? graphicSymbolView))
        {
            return CadTask.CompletedTask;
        }

        var graphicSymbolPath = graphicSymbolView.GraphicSymbolPath;

        if (!File.Exists(graphicSymbolPath))
        {
            _eventPublisher.PublishNotification(Strings.GraphicSymbolDWGFileWasNotFound, NotificationLevel.Warning);

            return CadTask.CompletedTask;
        }

        // Whether the document opens is not checked; the out value is ignored.
        provider.CadEnvironment.DocManager.TryAppContextOpenDocument(graphicSymbolPath, out _);

        return CadTask.CompletedTask;
    }

    /// <summary>
    /// The command is always executable and produces no error text.
    /// </summary>
    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
    {
        errorString = string.Empty;

        return true;
    }
}
