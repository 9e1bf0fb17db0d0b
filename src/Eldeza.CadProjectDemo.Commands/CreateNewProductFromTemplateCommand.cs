/*
 * Registers a modal CAD command that lets the user pick a template product and then sends a
 * CreateProductFromTemplateCommand carrying the chosen template's ProductId. It reads the template
 * list from the client repository, builds the selection view model and window, and shows the
 * window modally over its owner through the modal window service. Nothing is sent on cancel or
 * without a selection. An already completed CadTask is returned either way.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.Core.Wpf;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using System.Windows;
using Resources = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.CadProjectDemo.Commands;

[ProjectCadCommand(
    "ELDEZA_COMMON",
    CadCommandNames.CreateNewComponentFromTemplateCommandName,
    typeof(CreateNewProductFromTemplateCommandDescriptionProvider),
    ModalCadCommandType.Modal)]
internal sealed partial class CreateNewProductFromTemplateCommand : IProjectCommand
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IModalWindowService _modalWindowService;

    /// <inheritdoc />
    public CreateNewProductFromTemplateCommand(IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentClientRepository clientRepository,
        IModalWindowService modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));

        _commandsClient = commandsClient;
        _clientRepository = clientRepository;
        _modalWindowService = modalWindowService;
    }

    /// <inheritdoc />
    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, CadDocumentCookie currentDocument)
    {
        // Templates are read from the repository each time the command runs, so the list reflects
        // the repository at invocation time.
        SelectTemplateProductViewModel viewModel = new(_clientRepository.GetTemplateProductsData().Products);
        NewProductFromTemplateWindow window = new(viewModel);

        // Only a dialog result that is exactly true proceeds. The null check on the selection
        // keeps the ProductId access below from failing when nothing is chosen.
        if (_modalWindowService.ShowDialogOnOwner(window) is true &&
            viewModel.SelectedTemplateProduct is not null)
        {
            ModelId templateProductId = viewModel.SelectedTemplateProduct.ProductId;

            _commandsClient.SendCommand(new CreateProductFromTemplateCommand(templateProductId));
        }

        return CadTask.CompletedTask;
    }
}
