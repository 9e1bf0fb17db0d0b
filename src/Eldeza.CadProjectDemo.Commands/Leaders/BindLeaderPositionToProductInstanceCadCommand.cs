/*
 * Binds an existing, manually placed leader to a product instance. The user picks a top-level
 * leader. It must be a leader view representation, must not come from a template, and must not be
 * bound yet. Each failed check prints a message and ends the command quietly. The user then picks
 * an entity at any level that resolves to a single product instance. A
 * BindLeaderPositionToProductInstanceCommand built from the leader's family id is executed and
 * awaited back on the CAD thread, and its result is reported through the input manager.
 */
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadViewDocuments.Leaders;

namespace Eldeza.CadProjectDemo.Commands.Leaders;

[Eldeza.CadCommands.Attributes.ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_BIND_LEADER_POSITION_TO_PRODUCT_INSTANCE", typeof(BindLeaderPositionToProductInstanceCommandDescriptionProvider), Prisarix.CadInterop.Commands.ModalCadCommandType.Modal)]
internal sealed class BindLeaderPositionToProductInstanceCadCommand : Eldeza.CadCommands.IProjectDocumentCommand
{
    private readonly Eldeza.RepositoryCommands.Client.IConcurrentRepositoryCommandsClient _commandsClient;

    public BindLeaderPositionToProductInstanceCadCommand(Eldeza.RepositoryCommands.Client.IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        this._commandsClient = commandsClient;
    }

    /// <inheritdoc />
    public bool CanExecute(Eldeza.CadCommands.ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
    {
        // Always allowed; every check happens interactively inside InvokeAsync.
        errorString = string.Empty;
        return true;
    }

    /// <inheritdoc />
    public async Eldeza.CadPlatform.Tasks.CadTask InvokeAsync(Eldeza.CadCommands.CadCommandEnvironmentProvider provider, Eldeza.CadCommands.ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);

        // The same selection manager serves both the leader pick and the product instance pick.
        var selectionSetManagerCookie = parameters.Document.SelectionSetManager;
        Prisarix.CadInterop.Objects.Primitives.ObjectId leaderObjectId = default;
        // The leader must be a top-level entity, while the product instance pick below accepts
        // nested entities.
        if (!selectionSetManagerCookie.TrySelectOneTopLevelEntityIfNotSelected(Eldeza.CadProjectDemo.Commands.Resources.Strings.SelectLeader, out leaderObjectId))
        {
            return;
        }

        if (!Eldeza.CadCommands.Utils.ViewRepresentationProvider.TryGetViewRepresentation<Eldeza.CadViewDocuments.Leaders.ILeaderViewRepresentation>(
                provider.CadEnvironment.OpenCadObjectService,
                leaderObjectId,
                out var leaderViewRepresentation))
        {
            provider.CadEnvironment.InputManager.Print(Eldeza.CadProjectDemo.Commands.Resources.Strings.LeaderMustBeSelected);
            return;
        }

        // Continues only when the leader was not created from a template.
        if (!leaderViewRepresentation.IsNotLeaderByTemplate())
        {
            provider.CadEnvironment.InputManager.Print(Eldeza.CadProjectDemo.Commands.Resources.Strings.SelectedLeaderIsLeaderByTemplate);
            return;
        }

        // Continues only when the leader is not bound yet, so this command never rebinds a leader
        // that is already bound.
        if (!leaderViewRepresentation.GetBoundProductInstanceId().IsInstanceNotBound())
        {
            provider.CadEnvironment.InputManager.Print(Eldeza.CadProjectDemo.Commands.Resources.Strings.SelectedLeaderIsAlreadyBound);
            return;
        }

        Prisarix.CadInterop.Objects.Primitives.SelectionItem selectionItem = default;
        if (!selectionSetManagerCookie.SelectOneAnyLevelEntity(Eldeza.CadProjectDemo.Commands.Resources.Strings.SelectEntity, out selectionItem))
        {
            return;
        }

        var productInstance = Eldeza.ModelsRepository.DataProvider.ProductInstanceId.Empty;
        // The selection must resolve to exactly one product instance; anything else prints a
        // message and stops.
        if (!Eldeza.CadCommands.Utils.SelectionUtils.TryGetSingleAnyLevelProductInstanceId(
                provider.CadEnvironment.OpenCadObjectService,
                selectionItem,
                out productInstance))
        {
            provider.CadEnvironment.InputManager.Print(Eldeza.CadProjectDemo.Commands.Resources.Strings.ProductInstanceMustBeSelected);
            return;
        }
        
        // The repository command addresses the leader by the family id taken from its view
        // representation id.
        var familyId = leaderViewRepresentation.Id.GetFamilyId();
        var command = new Eldeza.Editor.Basic.Events.Leaders.BindLeaderPositionToProductInstanceCommand(familyId, productInstance);
        // ContinueOnCadThread resumes the method on the CAD thread, so the output handling below
        // runs there.
        var result = await this._commandsClient.ExecuteCommandAsync(command).ContinueOnCadThread(); 
        // Passes the command result to the input manager for reporting.
        Eldeza.CadCommands.CommandResultExtensions.HandleCommandOutput(result, provider.CadEnvironment.InputManager);
    }
}
