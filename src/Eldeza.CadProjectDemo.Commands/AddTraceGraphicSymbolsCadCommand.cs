/*
 * Transparent CAD command that plugs trace graphic symbols into the add-graphic-symbols flow of
 * its base class, supplying only the repository command to run for a view.
 */
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadProjectDemo.Commands
{
    [ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_ADD_TRACE_GRAPHIC_SYMBOL", typeof(AddTraceGraphicSymbolsCommandDescriptionProvider), ModalCadCommandType.Transparent)]
    internal sealed class AddTraceGraphicSymbolsCadCommand : AddGraphicSymbolsCadCommandBase
    {
        /// <summary>
        /// Dependencies are forwarded to the base constructor, and each one is also checked for
        /// null here.
        /// </summary>
        public AddTraceGraphicSymbolsCadCommand(
            IConcurrentRepositoryCommandsClient commandsClient,
            IConcurrentEventPublisher eventPublisher,
            IConcurrentBlanketObjectsChecker blanketObjectsChecker,
            IConcurrentNonDocumentationSheetProjectDocumentCommandExecutionValidator nonDocumentationSheetValidator)
            : base(commandsClient, eventPublisher, blanketObjectsChecker, nonDocumentationSheetValidator)
        {
            Guard.ThrowIf.Argument.IsNull(blanketObjectsChecker);
            Guard.ThrowIf.Argument.IsNull(commandsClient);
            Guard.ThrowIf.Argument.IsNull(eventPublisher);
            Guard.ThrowIf.Argument.IsNull(nonDocumentationSheetValidator);
        }

        /// <summary>
        /// The hidden-object list must be an initialized struct. The command is built synchronously
        /// and returned in an already completed CadTask, with the view id and hidden ids passed
        /// through unchanged.
        /// </summary>
        protected override CadTask<IRepositoryCommand<ConstantList<FamilyId>>> TryCreateCommand(ViewId viewId, ConstantList<ProductInstanceId> hiddenObjectIds)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(hiddenObjectIds.IsValid);

            return CadTask.FromResult<IRepositoryCommand<ConstantList<FamilyId>>>(
                    new AddTraceGraphicSymbolsCommand(viewId, hiddenObjectIds)
                );
        }
    }
}
