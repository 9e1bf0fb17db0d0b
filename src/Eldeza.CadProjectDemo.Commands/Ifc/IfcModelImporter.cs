/*
 * Imports an IFC model chosen by the user as a new product and records where it came from.
 * CreateProductFromIfcModelAndInsertInstanceAsync runs its steps in order: pick a file, read its
 * project data, pick import parameters, send a create-product command through the repository
 * commands client, then store an IfcModelInfo for the imported project. A step that is cancelled
 * or yields nothing ends the method without a notification. A failed command is reported through
 * the event publisher. One instance is created per request within the project lifetime scope.
 */
using Eldeza.CadCommands;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.IfcImport.Primitives;
using Eldeza.Import.Commands;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ImportToProject.Visualization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Logging;
using System.IO;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Functional;
using Eldeza.CadProjectDemo.Commands.ImportGraphic;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcModelImporter : IIfcModelImporter
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentIfcModelInfoStorage _ifcModelInfoStorage;
    private readonly IIfcModelFileSelector _ifcModelFileSelector;
    private readonly IIfcModelFileDataExtractor _ifcModelFileDataExtractor;
    private readonly IIfcImportParametersSelector _ifcImportParametersSelector;

    public IfcModelImporter(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentIfcModelInfoStorage ifcModelInfoStorage,
        IIfcModelFileDataExtractor ifcModelFileDataExtractor,
        IIfcImportParametersSelector ifcImportParametersSelector,
        IModalWindowService modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(ifcModelInfoStorage, nameof(ifcModelInfoStorage));
        Guard.ThrowIf.Argument.IsNull(ifcModelFileDataExtractor, nameof(ifcModelFileDataExtractor));
        Guard.ThrowIf.Argument.IsNull(ifcImportParametersSelector, nameof(ifcImportParametersSelector));
        Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));

        _commandsClient = commandsClient;
        _eventPublisher = eventPublisher;
        _ifcModelInfoStorage = ifcModelInfoStorage;
        // The file selector is built here from the modal window service rather than injected,
        // which is why that service is still a required constructor argument.
        _ifcModelFileSelector = new IfcModelFileSelector(modalWindowService);
        _ifcModelFileDataExtractor = ifcModelFileDataExtractor;
        _ifcImportParametersSelector = ifcImportParametersSelector;
    }

    public async CadTask CreateProductFromIfcModelAndInsertInstanceAsync(ProductId productToInsertInstanceId)
    {
        if (!_ifcModelFileSelector.TrySelectFile(out IfcModelFilePath? ifcModelFilePath))
            return;

        // A non-default decimal separator only triggers a warning, and the import goes on.
        if (!CultureInfoHelper.IsDefaultNumberDecimalSeparator())
        {
            _eventPublisher.PublishNotification(Strings.InvalidNumberDecimalSeparator, NotificationLevel.Warning);
        }
            
        // A null result means no project data could be read, so the method stops without
        // publishing anything here.
        IfcProjectDataTransferObject? ifcProject = await _ifcModelFileDataExtractor.ExtractAsync(ifcModelFilePath);
        if (ifcProject is null)
            return;

        // An empty set and no product id are passed as the starting values. A false return cancels
        // the import.
        if (!_ifcImportParametersSelector.TrySelectParameters(
            ifcProject,
            ConstantSet<string>.Empty,
            Optional<ProductId>.None,
            out IfcImportParameters? parameters))
        {
            return;
        }

        // Neither a construction root source nor a product instance id is supplied, so both
        // optional slots are None.
        CreateProductFromIfcModelCommand command = new(
            productToInsertInstanceId,
            new ImportIfcModelInfo(ifcModelFilePath, ifcProject, parameters),
            Optional<IfcModelConstructionRootSource>.None,
            Optional<ProductInstanceId>.None);

        ICommandResult<IFallibleCommandOutput<ImportedIfcProjectId>> commandResult =
            await _commandsClient.ExecuteCommandAsync(command).ContinueOnCadThread();

        // Errors handed to the callback are published as warnings. If no imported project id comes
        // back, a general error notification follows and nothing is stored.
        if (!commandResult.TryGetAndHandleCommandOutput(error =>
        {
            _eventPublisher.PublishNotification(error, NotificationLevel.Warning);
        },
            out ImportedIfcProjectId importedIfcProjectId))
        {
            _eventPublisher.PublishNotification(Strings.FailedToImportIfcModel, NotificationLevel.Error);
            return;
        }

        // The file's UTC last-write time is read only after a successful import. It is kept with
        // the project id, mapping profile and excluded types, then added to or updated in the
        // shared info storage.
        DateTime fileModificationTime = File.GetLastWriteTimeUtc(ifcModelFilePath.FullPath);
        IfcModelInfo ifcModelInfo = new(
            importedIfcProjectId,
            ifcModelFilePath,
            fileModificationTime,
            parameters.MappingProfileId,
            parameters.ExcludedTypes);

        _ifcModelInfoStorage.AddOrUpdateModelInfo(ifcModelInfo);
    }
}
