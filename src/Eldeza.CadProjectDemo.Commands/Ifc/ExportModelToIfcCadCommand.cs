/*
 * Exports a model product to an IFC file as an interactive CAD command. It first finds the target
 * product, either from parameters queued by a context-menu call or from the view shown in the
 * active drawing, and rejects products that are not model products. Next it gathers export
 * settings through a modal dialog and runs the repository export command with progress reporting.
 * It then asks for a target file and passes the exported data to an external-process exporter.
 * Failures along the way are reported as notifications and end the command early. The one
 * exception is an IFC operation error, which is shown in a message box.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.Resources;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadLongOperationProgress;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.ImportGraphic;
using Eldeza.CadViewDocuments;
using Eldeza.Container;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.IfcImport.ExternalProcess;
using Eldeza.IfcImport.Primitives;
using Eldeza.Import.Commands;
using Eldeza.ImportToProject.Visualization;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[ProjectCadCommandAttribute("ELDEZA_COMMON", "ELDEZA_EXPORT_TO_IFC", typeof(ExtractProductToIfcCommandDescriptionProvider), ModalCadCommandType.Autonomous)]
internal sealed class ExportModelToIfcCadCommand : IProjectCommand
{
    /// <summary>
    /// Builds the Windows Forms filter form "description|pattern", so the save dialog lists only
    /// .ifc files. For example, a resource text X gives "X (*.ifc)|*.ifc".
    /// </summary>
    private static readonly string IfcFileDialogFilter = string.Concat(Resources.Strings.IfcFilesFilter, " (*.ifc)|*.ifc");
    private readonly ILifetime _lifetime;
    /// <summary>
    /// Creates an exporter per file name. The string argument is the path chosen in the save
    /// dialog.
    /// </summary>
    private readonly IFactory<string, IIfcExternalProcessProductExporter> _ifcExporterFactory;
    /// <summary>
    /// Used when the active drawing is a view of the exported model, so the dialog also gets a
    /// selector for the visible product instances.
    /// </summary>
    private readonly IFactory<ProductInstancesToExport, ConstantList<ProductInfo>, IfcMappingProfilesByVersion, IVisibleProductInstancesSelector, IConcurrentIfcExportParametersViewModel> _ifcExportParametersWithSelectorViewModelFactory;
    /// <summary>
    /// Used in every other case, where no visible-instance selector can be offered.
    /// </summary>
    private readonly IFactory<ProductInstancesToExport, ConstantList<ProductInfo>, IfcMappingProfilesByVersion, IConcurrentIfcExportParametersViewModel> _ifcExportParametersWithoutSelectorViewModelFactory;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentMenuCommandParametersManager _parametersManager;
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    private readonly IModalWindowService _modalWindowService;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentDataCache<ISpaceDwgViewData> _viewDataCache;
    private readonly IConcurrentDataCache<IProductData> _productDataCache;
    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentCadProgressTracker _cadProgressTracker;
    /// <summary>
    /// Every dependency is null-checked before any field is set, so a missing registration fails
    /// here rather than partway through a command run.
    /// </summary>
    public ExportModelToIfcCadCommand(ILifetime lifetime, IFactory<string, IIfcExternalProcessProductExporter> ifcExporterFactory, IModalWindowService modalWindowService, IConcurrentRepositoryCommandsClient commandsClient, IConcurrentEventPublisher eventPublisher, IFactory<ProductInstancesToExport, ConstantList<ProductInfo>, IfcMappingProfilesByVersion, IVisibleProductInstancesSelector, IConcurrentIfcExportParametersViewModel> ifcExportParametersWithSelectorViewModelFactory, IFactory<ProductInstancesToExport, ConstantList<ProductInfo>, IfcMappingProfilesByVersion, IConcurrentIfcExportParametersViewModel> ifcExportParametersWithoutSelectorViewModelFactory, IConcurrentMenuCommandParametersManager parametersManager, IConcurrentReadOnlyDwgViewDocumentContainer documentContainer, IConcurrentDataCache<ISpaceDwgViewData> viewDataCache, IConcurrentDataCache<IProductData> productDataCache, IConcurrentClientRepository clientRepository, IConcurrentCadProgressTracker cadProgressTracker)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, "commandsClient");
        Guard.ThrowIf.Argument.IsNull(lifetime, "lifetime");
        Guard.ThrowIf.Argument.IsNull(ifcExporterFactory, "ifcExporterFactory");
        Guard.ThrowIf.Argument.IsNull(modalWindowService, "modalWindowService");
        Guard.ThrowIf.Argument.IsNull(eventPublisher, "eventPublisher");
        Guard.ThrowIf.Argument.IsNull(ifcExportParametersWithSelectorViewModelFactory, "ifcExportParametersWithSelectorViewModelFactory");
        Guard.ThrowIf.Argument.IsNull(ifcExportParametersWithoutSelectorViewModelFactory, "ifcExportParametersWithoutSelectorViewModelFactory");
        Guard.ThrowIf.Argument.IsNull(parametersManager, "parametersManager");
        Guard.ThrowIf.Argument.IsNull(documentContainer, "documentContainer");
        Guard.ThrowIf.Argument.IsNull(viewDataCache, "viewDataCache");
        Guard.ThrowIf.Argument.IsNull(productDataCache, "productDataCache");
        Guard.ThrowIf.Argument.IsNull(clientRepository, "clientRepository");
        Guard.ThrowIf.Argument.IsNull(cadProgressTracker, "cadProgressTracker");
        _lifetime = lifetime;
        _ifcExporterFactory = ifcExporterFactory;
        _modalWindowService = modalWindowService;
        _commandsClient = commandsClient;
        _eventPublisher = eventPublisher;
        _ifcExportParametersWithSelectorViewModelFactory = ifcExportParametersWithSelectorViewModelFactory;
        _ifcExportParametersWithoutSelectorViewModelFactory = ifcExportParametersWithoutSelectorViewModelFactory;
        _parametersManager = parametersManager;
        _documentContainer = documentContainer;
        _viewDataCache = viewDataCache;
        _productDataCache = productDataCache;
        _clientRepository = clientRepository;
        _cadProgressTracker = cadProgressTracker;
    }

    /// <summary>
    /// Runs as a chain of checks, each of which publishes a notification and returns on failure.
    /// The exceptions are the decimal-separator check, which only warns, and dialog cancellations,
    /// which return silently.
    /// </summary>
    public async CadTask InvokeAsync(CadCommandEnvironmentProvider commandEnvironment, CadDocumentCookie currentDocument)
    {
        Guard.ThrowIf.Argument.IsNull(commandEnvironment, "commandEnvironment");
        Guard.ThrowIf.Argument.IsNull(currentDocument, "currentDocument");
        if (!TryGetExportTargetProductId(currentDocument, out var exportTargetProductId))
        {
            _eventPublisher.PublishNotification(Resources.Strings.ComponentInfoNotFoundDuringExportingToIFC, NotificationLevel.Error);
            return;
        }

        if (IsNonModelProduct(exportTargetProductId, out var notSupportedNotification))
        {
            _eventPublisher.PublishNotification(notSupportedNotification, NotificationLevel.Error);
            return;
        }

        // Only a notification: the export still proceeds when the culture's decimal separator is
        // not the default.
        if (!CultureInfoHelper.IsDefaultNumberDecimalSeparator())
        {
            _eventPublisher.PublishNotification(Resources.Strings.InvalidNumberDecimalSeparator, NotificationLevel.Error);
        }

        // Null covers both a failed product-instance query and a dismissed dialog, so no
        // notification is raised here.
        var exportParameter = await GetExportParametersAsync(commandEnvironment, exportTargetProductId.ModelId, currentDocument);
        if (exportParameter is null)
        {
            return;
        }

        // Disposed when InvokeAsync ends, which also ends the lifetime of the exporter created
        // under it further down.
        using var scopedLifetime = _lifetime.CreateLifetime();
        var commandResult = await ExecuteIfcExportCommandAsync(exportTargetProductId.ModelId, exportParameter);
        IfcProjectDataTransferObject exportedIfcProjectDataTransferObject = default!;
        // The callback publishes the command's own error message first. The warning below is then
        // added on top of it.
        if (!commandResult.TryGetAndHandleCommandOutput(errorMessage => _eventPublisher.PublishNotification(errorMessage, NotificationLevel.Error), out exportedIfcProjectDataTransferObject))
        {
            _eventPublisher.PublishNotification(Resources.Strings.UnableToExportComponentToIfc, NotificationLevel.Warning);
            return;
        }

        // Errors carried inside a successful export result are reported but do not stop the file
        // from being saved.
        foreach (var message in exportedIfcProjectDataTransferObject.ErrorMessages)
        {
            _eventPublisher.PublishNotification(message, NotificationLevel.Error);
        }

        // The file is chosen only after the export data exists. Cancelling here discards that data
        // without any notification.
        if (!TryGetFileName(out var fileName))
        {
            return;
        }

        var ifcExternalProcessProductExporter = _ifcExporterFactory.Create(scopedLifetime, fileName);
        // The same source is handed to ContinueOnCadThread. The OperationCanceledException catch
        // below makes a cancelled save end quietly, with no message.
        using var cancellationTokenSource = new CancellationTokenSource();
        try
        {
            var cancellationToken = cancellationTokenSource.Token;
            var isExportSuccessful = await ifcExternalProcessProductExporter.SaveProducts(exportedIfcProjectDataTransferObject, cancellationToken).ContinueOnCadThread(cancellationTokenSource);
            if (!isExportSuccessful)
            {
                _eventPublisher.PublishNotification(Resources.Strings.UnableToExportComponentToIfc, NotificationLevel.Error);
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (IfcOperationException e)
        {
            // Unlike the other failures, this one blocks on a modal message box and includes the
            // exception text.
            _modalWindowService.ShowMessageBox(Resources.Strings.UnableToExportComponentToIfcWithDetails(e.Message), Resources.Strings.Error, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    /// <summary>
    /// Parameters queued by a menu command take priority. They are popped, so a later call will not
    /// see them again. Otherwise the product is taken from the active drawing's view data.
    /// </summary>
    private bool TryGetExportTargetProductId(CadDocumentCookie currentDocument, out ProductId productId)
    {
        if (_parametersManager.TryPopParameters<ExportToIfcCadCommandParameters>(out var productInstanceIds))
        {
            productId = productInstanceIds.ExportTargetProductId;
            return true;
        }

        DwgViewDocumentReference viewDocumentReference = default;
        // All three lookups must succeed: the drawing must be a known view document, its view must
        // be in the cache, and the entry must hold space view data. A failure at any step yields
        // false with a default id.
        if (_documentContainer.TryGetDocument(((CadDatabaseReadonlyCookie)currentDocument.Database).Id, out viewDocumentReference)
            && _viewDataCache.TryGetCacheEntry(viewDocumentReference.ViewId.AsUntyped(), out var viewData)
            && viewData.TryGetData(out ISpaceDwgViewData spaceDwgViewData))
        {
            productId = spaceDwgViewData.ProductId;
            return true;
        }

        productId = default;
        return false;
    }

    /// <summary>
    /// Returns true when the product must not be exported and fills in the message to show. A
    /// product missing from the cache is treated like a template product. Model products return
    /// false with an empty message.
    /// </summary>
    private bool IsNonModelProduct(ProductId productId, out string notSupportedNotification)
    {
        if (!_productDataCache.TryGetCacheEntry(productId.AsUntyped(), out var productDataCacheEntry))
        {
            notSupportedNotification = Strings.TemplateProductsNotSupported;
            return true;
        }

        if (!productDataCacheEntry.IsEntryOfNonModelProductOrEmpty())
        {
            notSupportedNotification = string.Empty;
            return false;
        }

        // Among non-model or empty entries, documentation sets get their own message. All others
        // get the template message.
        notSupportedNotification = productDataCacheEntry.IsEntryOfGivenCategoryProduct(BuiltInCategories.DocumentationSets)
            ? Strings.DocumentationSheetsNotSupported
            : Strings.TemplateProductsNotSupported;
        return true;
    }

    /// <summary>
    /// A selector is offered only when the active drawing is a view whose model is the one being
    /// exported. For a view of another model the dialog opens without it.
    /// </summary>
    private bool TryCreateVisibleObjectSelector(CadCommandEnvironmentProvider provider, CadDocumentCookie document, ModelId productId, [MaybeNullWhen(false)] out IVisibleProductInstancesSelector visibleProductInstancesSelector)
    {
        DwgViewDocumentReference documentReference = default;
        if (_documentContainer.TryGetDocument(((CadDatabaseReadonlyCookie)document.Database).Id, out documentReference) && documentReference.ViewId.ModelId == productId)
        {
            visibleProductInstancesSelector = new VisibleProductInstancesSelector(provider, document);
            return true;
        }

        visibleProductInstancesSelector = null;
        return false;
    }

    /// <summary>
    /// Overload for the case where a visible-instance selector exists. It forwards to the matching
    /// factory.
    /// </summary>
    private IConcurrentIfcExportParametersViewModel CreateViewModel(ILifetime nestedLifetime, ProductInstancesToExport productInstancesToExport, ConstantList<ProductInfo> usedSystems, IfcMappingProfilesByVersion mappingProfiles, IVisibleProductInstancesSelector visibleProductInstancesSelector)
    {
        return _ifcExportParametersWithSelectorViewModelFactory.Create(nestedLifetime, productInstancesToExport, usedSystems, mappingProfiles, visibleProductInstancesSelector);
    }

    /// <summary>
    /// Overload for the case without a selector.
    /// </summary>
    private IConcurrentIfcExportParametersViewModel CreateViewModel(ILifetime nestedLifetime, ProductInstancesToExport productInstancesToExport, ConstantList<ProductInfo> usedSystems, IfcMappingProfilesByVersion mappingProfiles)
    {
        return _ifcExportParametersWithoutSelectorViewModelFactory.Create(nestedLifetime, productInstancesToExport, usedSystems, mappingProfiles);
    }

    /// <summary>
    /// The scoped lifetime is disposed on return, so the view model lives only while the dialog is
    /// open. Parameters are read from it before that happens.
    /// </summary>
    private async CadTask<IfcExportParameters?> GetExportParametersAsync(CadCommandEnvironmentProvider provider, ModelId productId, CadDocumentCookie document)
    {
        using var scopedLifetime = _lifetime.CreateLifetime();
        // Fetches which product instances and systems can be exported. A failed result returns
        // null without a notification.
        var productInstancesToExportTry = await _commandsClient.ExecuteCommandAsync(new GetProductInstancesToExportCommand(productId)).ContinueOnCadThread();
        ProductInstancesToExport productInstancesToExport = default!;
        if (!productInstancesToExportTry.TryGetOutput(out productInstancesToExport))
        {
            return null;
        }

        var mappingProfiles = GetOrderedMappingProfiles();
        var usedSystems = GetUsedSystems(productInstancesToExport);

        // Picks the view-model overload based on whether a selector could be built. In the first
        // branch the out value is non-null, as MaybeNullWhen(false) promises.
        var viewModel = TryCreateVisibleObjectSelector(provider, document, productId, out var visibleProductInstancesSelector)
        ? CreateViewModel(scopedLifetime, productInstancesToExport, usedSystems, mappingProfiles, visibleProductInstancesSelector)
        : CreateViewModel(scopedLifetime, productInstancesToExport, usedSystems, mappingProfiles);

        // A null dialog result counts as a cancel. GetExportParametersAndSave is called only when
        // the dialog is confirmed.
        var isExportingDialogConfirmed = _modalWindowService.ShowDialogOnOwner(new IfcExportParametersWindow(viewModel)) ?? false;
        return isExportingDialogConfirmed ? viewModel.GetExportParametersAndSave() : null;
    }

    /// <summary>
    /// Keeps only the repository's system products whose id is among the used system ids and whose
    /// product data can be read. For example, used ids {A, C} with repository systems A, B and C,
    /// where C has no data, give [A].
    /// </summary>
    private ConstantList<ProductInfo> GetUsedSystems(ProductInstancesToExport productInstancesToExport)
    {
        var builder = ConstantList.CreateBuilder<ProductInfo>(0);
        var systemProducts = _clientRepository.GetProductsWithSystemOptionData().Products;
        foreach (var systemProduct in systemProducts)
        {
            if (productInstancesToExport.UsedSystemIds.Contains(systemProduct.Id) && systemProduct.TryGetData(out IProductData? productData))
            {
                builder.Add(new ProductInfo(new ProductId(systemProduct.Id), productData.ProductName.Name));
            }
        }

        return builder.MoveToConstant();
    }

    private IfcMappingProfilesByVersion GetOrderedMappingProfiles()
    {
        // Sorted by product name once, so every per-version list below keeps name order.
        var mappingProfileProductsEntries = _clientRepository.GetProductsWithIfcMappingProfileData().Products.AsEnumerable().SortByProductName().ToConstantList();
        // Capacity equals the number of supported versions, since each version gets exactly one
        // entry.
        var mappingProfilesByVersionBuilder = ConstantDictionary.CreateBuilder<IfcVersion, ConstantList<ProductInfo>>(IfcVersions.SupportedVersions.Count);
        foreach (var supportedIfcVersion in IfcVersions.SupportedVersions)
        {
            // Capacity is the total number of profiles, which is an upper bound. A profile that
            // supports several versions appears in each of their lists.
            var eligibleMappingProfiles = ConstantList.CreateBuilder<ProductInfo>(mappingProfileProductsEntries.Count);
            foreach (var mappingProfileProductsEntry in mappingProfileProductsEntries)
            {
                if (mappingProfileProductsEntry.SupportedVersions.Contains(supportedIfcVersion))
                {
                    eligibleMappingProfiles.Add(new ProductInfo(mappingProfileProductsEntry.ProductId, mappingProfileProductsEntry.ProductName));
                }
            }

            // Versions that no profile supports still get an entry, holding an empty list.
            mappingProfilesByVersionBuilder.Add(supportedIfcVersion, eligibleMappingProfiles.MoveToConstant());
        }

        return new IfcMappingProfilesByVersion(mappingProfilesByVersionBuilder.MoveToConstant());
    }

    private async CadTask<ICommandResult<IFallibleCommandOutput<IfcProjectDataTransferObject>>> ExecuteIfcExportCommandAsync(ModelId productId, IfcExportParameters exportParameters)
    {
        // Disposed only after the awaited command completes, because using in an async method
        // disposes after the await.
        using var progressReporter = new CadIfcExportProgressReporter(_cadProgressTracker);
        return await _commandsClient.ExecuteCommandAsync(new ExportProductToIfcCommand(productId, exportParameters, progressReporter)).ContinueOnCadThread();
    }

    /// <summary>
    /// A null dialog result counts as a cancel, just like a false one. The dialog is disposed on
    /// both paths.
    /// </summary>
    private bool TryGetFileName([MaybeNullWhen(false)] out string fileName)
    {
        using var dialog = new SaveFileDialog();
        dialog.Filter = IfcFileDialogFilter;
        var dialogResult = _modalWindowService.ShowDialogOnOwner(dialog) ?? false;
        if (dialogResult)
        {
            fileName = dialog.FileName;
            return true;
        }

        fileName = null;
        return false;
    }
}
