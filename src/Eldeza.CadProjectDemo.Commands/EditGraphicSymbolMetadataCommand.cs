/*
 * Modal command that lets the user edit the description and category metadata of a graphic symbol
 * stored in the current drawing. It reads the existing metadata from the document database, shows
 * them in a dialog whose view model also gets the graphic symbol cache, and hands a new metadata
 * object to the writer only when the dialog is confirmed. All the work runs synchronously and the
 * command returns an already completed task.
 */
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands;
using Eldeza.CadGraphicSymbolObject;
using Eldeza.DialogExtensions;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.Core.Wpf;
using Eldeza.GraphicSymbol.Gui.GraphicSymbolMetadataEditor;
using Eldeza.GraphicSymbol;
using Prisarix.CadInterop.Commands;
using Eldeza.CadPlatform.Services;
using Eldeza.CadPlatform;
using Guard;
using Prisarix.CadInterop.Services;
using System.Collections.Generic;
using Eldeza.CadCommands.Utils;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// Registered in the ELDEZA_COMMON group as a modal command, with its description supplied by
/// EditGraphicSymbolMetadataCommandDescriptionProvider.
/// </summary>
[ProjectCadCommand("ELDEZA_COMMON", "Eldeza_EditGraphicSymbolMetadata", typeof(EditGraphicSymbolMetadataCommandDescriptionProvider), ModalCadCommandType.Modal)]
internal sealed class EditGraphicSymbolMetadataCommand : IProjectCommand
{
    private readonly IModalWindowService _windowService;
    private readonly IGraphicSymbolMetaDataReader _graphicSymbolMetaDataReader;
    private readonly IGraphicSymbolMetaDataWriter _graphicSymbolMetaDataWriter;
    private readonly IConcurrentGraphicSymbolDataInMemoryCache _graphicSymbolCache;

    public EditGraphicSymbolMetadataCommand(IModalWindowService windowService, IGraphicSymbolMetaDataReader graphicSymbolMetaDataReader, IGraphicSymbolMetaDataWriter graphicSymbolMetaDataWriter, IConcurrentGraphicSymbolDataInMemoryCache graphicSymbolCache)
    {
        Guard.ThrowIf.Argument.IsNull(graphicSymbolMetaDataWriter);
        Guard.ThrowIf.Argument.IsNull(windowService);
        Guard.ThrowIf.Argument.IsNull(graphicSymbolMetaDataReader);
        Guard.ThrowIf.Argument.IsNull(graphicSymbolCache);

        _windowService = windowService;
        _graphicSymbolMetaDataReader = graphicSymbolMetaDataReader;
        _graphicSymbolMetaDataWriter = graphicSymbolMetaDataWriter;
        _graphicSymbolCache = graphicSymbolCache;
    }

    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, CadDocumentCookie currentDocument)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(currentDocument);

        OpenCadObjectService cadObjectService = provider.CadEnvironment.OpenCadObjectService;
        // The same OpenCadObjectService is used for this read and for the write below, so both
        // work through one object service of the current environment.
        GraphicSymbolMetaData graphicSymbolMetaData = _graphicSymbolMetaDataReader.Read(cadObjectService, currentDocument.Database);

        // Only the current description and category seed the dialog; the cache is handed to the
        // view model along with them.
        var viewModel = new EditGraphicSymbolMetadataViewModel(graphicSymbolMetaData.Description, graphicSymbolMetaData.Category, _graphicSymbolCache);
        var window = new EditGraphicSymbolMetadataWindow(viewModel);

        // ShowDialogOnOwner yields a nullable bool, and GetValueOrDefault turns both null and
        // false into false, so cancelling or closing the window leaves the document unchanged.
        if (_windowService.ShowDialogOnOwner(window).GetValueOrDefault())
        {
            // Both fields are taken from the view model and written together, even if the user
            // changed only one of them.
            _graphicSymbolMetaDataWriter.Write(cadObjectService, currentDocument, new GraphicSymbolMetaData(viewModel.Description, viewModel.Category));
        }

        return CadTask.CompletedTask;
    }
}
