/*
 * Asks the user to pick a linear volume in the project document, sends an update request for it
 * through the repository commands client, and reports the outcome through the CAD input manager.
 * CanExecute simply defers to the injected validator. InvokeAsync picks first, then awaits the
 * request, resumes on the CAD thread and only then handles the result. A pick that ends without a
 * linear volume stops the command before any request is sent.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadVentilation.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Eldeza.Ventilation.Commands.Resources;
using Prisarix.CadInterop.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadVentilation.Commands;

/// <summary>
/// Modal at selection lets the command reuse an object already selected when it is started.
/// </summary>
[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_UPDATE_LINEAR_VOLUME",
    typeof(UpdateLinearVolumeCadCommandDescriptionProvider), ModalCadCommandType.ModalAtSelection)]
internal sealed class UpdateLinearVolumeCadCommand : IProjectDocumentCommand
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

    /// <summary>
    /// Both dependencies are required; a null argument throws before either field is assigned.
    /// </summary>
    public UpdateLinearVolumeCadCommand(IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator)
    {
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

        _commandsClient = commandsClient;
        _validator = validator;
    }

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters parameters, out string errorString)
    {
        return _validator.CanExecute(parameters, out errorString);
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider,
        ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
        Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

        // The out value is typed as a linear volume space family representation, so only that kind
        // of pick lets the command go on.
        if (!parameters.Document.TrySelectTopLevelEntityWithRepresentation(provider.CadEnvironment.OpenCadObjectService,
            Eldeza.CadVentilation.Commands.Resources.Strings.SelectLinearVolumeToBeUpdated,
            out SpaceFamilyViewRepresentationBase<ILinearVolume>? linearVolume))
        {
            // Nothing has been sent yet at this point, so leaving here has no repository effect.
            return;
        }

        // Sends a list with a single id, the product that holds the picked linear volume.
        ICommandResult<IFallibleCommandOutput<EmptyOutput>> commandResult = await _commandsClient
            .ExecuteCommandAsync(new UpdateLinearVolumeCommand(ConstantList.Create<ModelId>(linearVolume.Id.GetFamilyId().ModelId)))
            .ContinueOnCadThread();

        // This runs after ContinueOnCadThread, so the input manager is only touched on the CAD
        // thread.
        commandResult.HandleCommandOutput(provider.CadEnvironment.InputManager);
    }
}
