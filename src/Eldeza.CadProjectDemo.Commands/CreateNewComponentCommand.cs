/*
 * Registers a modal CAD command that asks the user for a product name. When a name is given, it
 * sends a CreateProductCommand with that name through the repository commands client. The dialog
 * result alone decides whether anything is sent. The provider and the current document are not
 * used, and an already completed CadTask is returned in both outcomes.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Strings = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.CadProjectDemo.Commands;

[ProjectCadCommand(
    "ELDEZA_COMMON",
    CadCommandNames.CreateNewComponentCommandName,
    typeof(CreateNewComponentCommandDescriptionProvider),
    ModalCadCommandType.Modal)]
internal sealed partial class CreateNewComponentCommand : IProjectCommand
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IProductNameInputDialog _productNameInputDialog;

    /// <inheritdoc />
    public CreateNewComponentCommand(
        IConcurrentRepositoryCommandsClient commandsClient,
        IProductNameInputDialog productNameInputDialog)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(productNameInputDialog, nameof(productNameInputDialog));

        _commandsClient = commandsClient;
        _productNameInputDialog = productNameInputDialog;
    }

    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, CadDocumentCookie currentDocument)
    {
        // If TryGetProductName returns false, nothing is sent; otherwise the name is forwarded
        // exactly as the dialog returns it, with Strings.NewComponentCreation passed as the
        // dialog's first argument.
        if (_productNameInputDialog.TryGetProductName(Strings.NewComponentCreation, out string name))
        {
            _commandsClient.SendCommand(new CreateProductCommand(name));
        }

        return CadTask.CompletedTask;
    }
}
