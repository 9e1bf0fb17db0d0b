/*
 * Implements a CAD command that adds a construction under the product shown in the current project
 * document. If that product is already a construction product, the child-construction dialog is
 * used; otherwise the root-construction dialog is used. The chosen dialog builds a repository
 * command. If it produces none, nothing further happens. Otherwise the command is executed through
 * the commands client, and its failure or warnings are reported to the user. Whether the command
 * may run is decided entirely by the injected validator.
 */
namespace Eldeza.CadConstructions.CadIntegration.UniversalAddConstruction;

using System.Diagnostics.CodeAnalysis;

using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Constructions.ClientCommands;
using Eldeza.Constructions.ClientCommands.AddChildConstruction;
using Eldeza.Constructions.ClientCommands.AddRootConstruction;
using Eldeza.Constructions.ClientLogic;
using Eldeza.EventBroker;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;

using Prisarix.CadInterop.Commands;
using Prisarix.Common.Guard;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Core.Wpf;
using Eldeza.Constructions.Commands;
using Eldeza.Notification;

/// <summary>
/// Registers the command in the ELDEZA_COMMON group under the name below, with its description
/// taken from the description provider type.
/// </summary>
[ProjectDocumentCadCommand("ELDEZA_COMMON", Name, typeof(UniversalAddConstructionCommandDescriptionProvider), ModalCadCommandType.Automatic)]
internal sealed class UniversalAddConstructionCadCommand : IProjectDocumentCommand
{
    private const string Name = "ELDEZA_ADD_CONSTRUCTION";
    private readonly IAddChildConstructionDialog _addChildConstructionDialog;
    private readonly IAddRootConstructionDialog _addRootConstructionDialog;
    private readonly IConcurrentConstructionProductsProvider _constructionProducts;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IModalWindowService _modalWindowService;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

    public UniversalAddConstructionCadCommand(
        IAddChildConstructionDialog addChildConstructionDialog,
        IAddRootConstructionDialog addRootConstructionDialog,
        IConcurrentConstructionProductsProvider constructionProducts,
        IConcurrentRepositoryCommandsClient commandsClient,
        IModalWindowService modalWindowService,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator)
    {
        ThrowIf.Argument.IsNull(addChildConstructionDialog);
        ThrowIf.Argument.IsNull(addRootConstructionDialog);
        ThrowIf.Argument.IsNull(constructionProducts);
        ThrowIf.Argument.IsNull(commandsClient);
        ThrowIf.Argument.IsNull(modalWindowService);
        ThrowIf.Argument.IsNull(eventPublisher);
        ThrowIf.Argument.IsNull(validator);
        _addChildConstructionDialog = addChildConstructionDialog;
        _addRootConstructionDialog = addRootConstructionDialog;
        _constructionProducts = constructionProducts;
        _commandsClient = commandsClient;
        _modalWindowService = modalWindowService;
        _eventPublisher = eventPublisher;
        _validator = validator;
    }

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString) =>
        _validator.CanExecute(canExecuteParameters, out errorString);

    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        ThrowIf.Argument.IsNull(parameters);
        // The document's product data entry id is taken as the product the new construction is
        // added to.
        var viewProductId = new ProductId(parameters.ProductDataEntry.Id);
        return AddAsync(viewProductId);
    }

    /// <summary>
    /// Internal, so code in this assembly can start the same flow with a product id without going
    /// through the CAD command parameters.
    /// </summary>
    internal async CadTask AddAsync(ProductId viewProductId)
    {
        // An empty product id is rejected as an uninitialized struct argument.
        ThrowIf.Argument.IsStructNotInitialized(!viewProductId.IsEmpty());
        // A false result means the dialog gave no command, for example when the user cancelled,
        // and nothing is sent to the repository.
        if (!TryAskForCommand(viewProductId, out IFallibleRepositoryCommand<ProductInstanceId>? command))
        {
            return;
        }

        // Continuing on the CAD thread keeps the failure dialog or warning notification that
        // follows on that thread.
        var result =
            await _commandsClient
                .ExecuteCommandAsync(command)
                .ContinueOnCadThread();
        // The result's failure is shown in a modal window, or its warnings are published as
        // notifications through the event publisher.
        CommandFailureReporting.ShowFailureOrNotifyWarnings(result, _modalWindowService, _eventPublisher);
    }

    private bool TryAskForCommand(ProductId viewProductId, [NotNullWhen(true)] out IFallibleRepositoryCommand<ProductInstanceId>? command)
    {
        ThrowIf.Argument.IsStructNotInitialized(!viewProductId.IsEmpty());
        // The decision depends only on the model id of the view product: a construction model gets
        // a child, any other model gets a root construction.
        if (_constructionProducts.IsConstructionProduct(viewProductId.ModelId))
        {
            return _addChildConstructionDialog.TryAskForCommand(viewProductId, out command);
        }
        return _addRootConstructionDialog.TryAskForCommand(viewProductId, out command);
    }
}
