/*
 * Lets the user pick an IFC file again for an already imported IFC project, then re-runs the
 * product update from that file through the repository command client.
 * UpdateProductsFromIfcModelAsync first builds a sorted list of the affected product names. It
 * then runs a dialog loop that prefills the path, mapping profile and excluded classes from the
 * stored model info, extracts the file's metadata and asks for import parameters. The stored model
 * info is replaced only after the command succeeds, so a cancelled dialog or a failed command
 * leaves it unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.Functional;
using Eldeza.IfcImport.Primitives;
using Eldeza.ImportToProject.Visualization;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Client;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.Import.Commands;
using Eldeza.Import.Commands.IfcModelConstructions;
using Prisarix.Collections.WriteProtected.Constant.Set;
using System.IO;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

using Eldeza.Core.Wpf;
using Eldeza.CadProjectDemo.Commands.ImportGraphic;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcModelUpdater : IIfcModelUpdater
{
    private readonly IModalWindowService _modalWindowService;
    private readonly IConcurrentIfcModelInfoStorage _ifcModelInfoStorage;
    private readonly IConcurrentRepositoryCommandsClient _repositoryCommandsClient;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IIfcModelFileSelector _ifcModelFileSelector;
    private readonly IIfcModelFileDataExtractor _ifcModelFileDataExtractor;
    private readonly IIfcImportParametersSelector _ifcImportParametersSelector;
    private readonly IIfcFilePathValidator _filePathValidator;
    private readonly IConcurrentClientRepository _clientRepository;

    /// <summary>
    /// Every dependency is null-checked before it is assigned, so a missing one makes construction
    /// throw.
    /// </summary>
    public IfcModelUpdater(
        IModalWindowService modalWindowService,
        IConcurrentIfcModelInfoStorage ifcModelInfoStorage,
        IConcurrentRepositoryCommandsClient repositoryCommandsClient,
        IConcurrentEventPublisher eventPublisher,
        IIfcModelFileDataExtractor ifcModelFileDataExtractor,
        IIfcImportParametersSelector ifcImportParametersSelector,
        IIfcFilePathValidator filePathValidator,
        IConcurrentClientRepository clientRepository)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(ifcModelInfoStorage);
        Guard.ThrowIf.Argument.IsNull(repositoryCommandsClient);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(ifcModelFileDataExtractor);
        Guard.ThrowIf.Argument.IsNull(ifcImportParametersSelector);
        Guard.ThrowIf.Argument.IsNull(filePathValidator);
        Guard.ThrowIf.Argument.IsNull(clientRepository);
        _modalWindowService = modalWindowService;
        _ifcModelInfoStorage = ifcModelInfoStorage;
        _repositoryCommandsClient = repositoryCommandsClient;
        _eventPublisher = eventPublisher;
        _ifcModelFileDataExtractor = ifcModelFileDataExtractor;
        _ifcImportParametersSelector = ifcImportParametersSelector;
        _filePathValidator = filePathValidator;
        _clientRepository = clientRepository;
        // The file selector is not injected but built here around the same modal window service.
        _ifcModelFileSelector = new IfcModelFileSelector(_modalWindowService);
    }

    /// <summary>
    /// Returns without changes when the user cancels any dialog or a path is rejected. Command
    /// errors are published as warnings, and the overall failure as an error notification.
    /// </summary>
    public async CadTask UpdateProductsFromIfcModelAsync(ImportedIfcProjectId ifcProjectId)
    {
        var productNames = ResolveProductNames(ifcProjectId);
        var importInfo = await TryGetImportIfcModelInfoAsync(ifcProjectId, productNames) ;
        if (importInfo is null)
        {
            return;
        }

        // No construction root source is supplied, so the command receives Optional.None for it.
        var commandResult = await _repositoryCommandsClient.ExecuteCommandAsync(new UpdateProductsFromIfcModelCommand(
            ifcProjectId,
            importInfo,
            Optional<IfcModelConstructionRootSource>.None)).ContinueOnCadThread();

        // The lambda publishes each reported error as a warning. If no output is obtained, one
        // extra error notification follows and the stored info is left as it was.
        if (!commandResult.TryGetAndHandleCommandOutput(error => _eventPublisher.PublishNotification(error, NotificationLevel.Warning), out _))
        {
            _eventPublisher.PublishNotification(Resources.Strings.FailedToUpdateIfcModel, NotificationLevel.Error);
            return;
        }

        // The file's write time is read in UTC after the command succeeds. It is saved together
        // with the path, mapping profile and excluded types chosen in the dialogs.
        var ifcModifyDate = File.GetLastWriteTimeUtc(importInfo.IfcModelFilePath.FullPath);
        var ifcModelInfo = new IfcModelInfo(
            ifcProjectId,
            importInfo.IfcModelFilePath,
            ifcModifyDate,
            importInfo.ImportParameters.MappingProfileId,
            importInfo.ImportParameters.ExcludedTypes);
        _ifcModelInfoStorage.AddOrUpdateModelInfo(ifcModelInfo);
    }

    /// <summary>
    /// Names are sorted ordinally, so the text does not depend on repository order. For example,
    /// Wall and Beam give "Beam, Wall", and no products give an empty string.
    /// </summary>
    private string ResolveProductNames(ImportedIfcProjectId ifcProjectId)
    {
        var aggregatingProducts = _clientRepository.GetIfcModelAggregatingProductsData().GetAggregatingProductsData(ifcProjectId);
        var productNames =
            aggregatingProducts
                .AsEnumerable()
                .Select(product => product.ProductName)
                .OrderBy(name => name, StringComparer.Ordinal);

        return string.Join(", ", productNames);
    }

    private async CadTask<ImportIfcModelInfo?> TryGetImportIfcModelInfoAsync(ImportedIfcProjectId importedIfcProjectId, string productNames)
    {
        // Without stored info, the dialogs start with no path, no mapping profile and an empty
        // excluded set.
        IfcModelFilePath? resultFilePath = null;
        IfcProjectDataTransferObject? metadata = null;
        Optional<ProductId> selectedMappingProfile = Optional<ProductId>.None;
        ConstantSet<string> selectedExcludedIfcClasses = ConstantSet<string>.Empty;

        if (_ifcModelInfoStorage.TryGetModelInfoByProjectId(importedIfcProjectId, out var ifcModelInfo))
        {
            resultFilePath = ifcModelInfo.FilePath;
            selectedMappingProfile = ifcModelInfo.MappingProfileId;
            selectedExcludedIfcClasses = ifcModelInfo.ExcludedIfcClasses;
        }

        var viewModel = new UpdateIfcModelFileViewModel(resultFilePath, productNames, _ifcModelFileSelector, _filePathValidator);

        // The loop repeats only when metadata extraction returns null, for example for a missing
        // file. Because metadata is then still null, the next chosen path is extracted anew.
        while (true)
        {
            if (!TryGetFilePathFromWindow(viewModel, out resultFilePath))
            {
                return null;
            }

            if (metadata is null)
            {
                metadata = await TryExtractIfcModelFromFileAsync(resultFilePath);
                // Runs whether or not extraction succeeded, so a reopened window shows the file
                // last tried.
                viewModel.SetDisplayedFile(resultFilePath);
            }

            if (metadata is null)
            {
                continue;
            }

            // Cancelling parameter selection aborts the whole update instead of returning to the
            // file window.
            if (!_ifcImportParametersSelector.TrySelectParameters(metadata, selectedExcludedIfcClasses, selectedMappingProfile, out var importParameters))
            {
                return null;
            }

            // A successful TryGetFilePathFromWindow has set resultFilePath; the guard confirms it
            // is non-null here.
            Guard.ThrowIf.Variable.IsNull(resultFilePath);
            return new ImportIfcModelInfo(resultFilePath, metadata, importParameters);
        }
    }

    private bool TryGetFilePathFromWindow(UpdateIfcModelFileViewModel viewModel,[MaybeNullWhen(false)] out IfcModelFilePath filePath)
    {
        // The warning is published each time the window opens while the current decimal separator
        // is not the default one.
        if (!CultureInfoHelper.IsDefaultNumberDecimalSeparator())
        {
            _eventPublisher.PublishNotification(Resources.Strings.InvalidNumberDecimalSeparator, NotificationLevel.Warning);
        }

        var mainWindow = new UpdateIfcModelFileWindow(viewModel);

        // A null dialog result counts as cancelling, through GetValueOrDefault.
        if (!_modalWindowService.ShowDialogOnOwner(mainWindow).GetValueOrDefault())
        {
            filePath = null;
            return false;
        }

        // Path text that IfcModelFilePath rejects also returns false, and the caller treats that
        // like cancelling.
        return IfcModelFilePath.TryCreate(viewModel.FilePath, out filePath);
    }

    private async CadTask<IfcProjectDataTransferObject?> TryExtractIfcModelFromFileAsync(IfcModelFilePath filePath)
    {
        // A missing file shows an error box and returns null, which makes the caller reopen the
        // file window.
        if (!File.Exists(filePath.FullPath))
        {
            _modalWindowService.ShowMessageBox(
                Resources.Strings.FailedToLoadIfc(Resources.Strings.IfcFileNotFound),
                Resources.Strings.Error,
                icon: System.Windows.MessageBoxImage.Error);
            return null;
        }

        return await _ifcModelFileDataExtractor.ExtractAsync(filePath);
    }
}
