/*
 * Declares a modal project-document CAD command whose behaviour comes wholly from
 * AddDocumentationRegisterCadCommandBase. The class only narrows the placement-commands dependency
 * to the working drawings register kind and hands all six dependencies to the base constructor.
 */
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Tables;
using Eldeza.EventBroker;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Commands;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.Documentation;

/// <summary>
/// ELDEZA_ADD_WORKING_DRAWINGS_REGISTER is the name the context menu executor uses to start this
/// command, so both strings must change together.
/// </summary>
[ProjectDocumentCadCommand
(
    "ELDEZA_COMMON",
    "ELDEZA_ADD_WORKING_DRAWINGS_REGISTER",
    typeof(AddDocumentationRegisterCommandDescriptionProvider),
    ModalCadCommandType.Modal
)]
internal sealed class AddWorkingDrawingsRegisterCadCommand : AddDocumentationRegisterCadCommandBase
{
    public AddWorkingDrawingsRegisterCadCommand
    (
        IConcurrentRepositoryCommandsClient       commandsClient,
        IConcurrentMenuCommandParametersManager   parametersManager,
        IConcurrentEventPublisher                 eventPublisher,
        IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator validator,
        IConcurrentTablePlacementJig              placementJig,
        IWorkingDrawingsRegisterPlacementCommands placementCommands
    )
        : base(commandsClient, parametersManager, eventPublisher, validator, placementJig, placementCommands)
    {
        // The base constructor runs before this body, so these guards check the arguments only
        // after the base has received them.
        Guard.ThrowIf.Argument.IsNull(placementCommands);

        Guard.ThrowIf.Argument.IsNull(placementJig);

        Guard.ThrowIf.Argument.IsNull(validator);

        Guard.ThrowIf.Argument.IsNull(eventPublisher);

        Guard.ThrowIf.Argument.IsNull(parametersManager);

        Guard.ThrowIf.Argument.IsNull(commandsClient);
    }
}
