/*
 * Builds the repository command for the graphic symbol command. The constructor hands four
 * services to the base and keeps only the symbol path provider. TryCreateCommand asks that
 * provider for a path, then wraps it with the view id and the instance ids into an
 * AddGraphicSymbolsCommand. The attribute registers the class as a transparent CAD command with
 * its own description provider.
 */
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.EventBroker;
using Eldeza.GraphicSymbol.Gui;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadProjectDemo.Commands
{
    /// <summary>
    /// Attaches the graphic symbol the user picks to the selected product instances of the view; the
    /// base selects the instances and sends the command.
    /// </summary>
    [ProjectDocumentCadCommand("ELDEZA_COMMON", CadCommandNames.AddGraphicSymbolsCadCommandName, typeof(AddGraphicSymbolsCommandDescriptionProvider), ModalCadCommandType.Transparent)]
    internal sealed class AddGraphicSymbolsCadCommand : AddGraphicSymbolsCadCommandBase
    {
        private readonly IGraphicSymbolPathProvider _graphicSymbolPathProvider;

        public AddGraphicSymbolsCadCommand(
            IConcurrentRepositoryCommandsClient commandsClient,
            IConcurrentEventPublisher eventPublisher,
            IConcurrentBlanketObjectsChecker blanketObjectsChecker,
            IConcurrentNonDocumentationSheetProjectDocumentCommandExecutionValidator nonDocumentationSheetValidator,
            IGraphicSymbolPathProvider graphicSymbolPathProvider)
            : base(commandsClient, eventPublisher, blanketObjectsChecker, nonDocumentationSheetValidator)
        {
            // Only the path provider is checked here; the other four services go straight to the
            // base constructor.
            Guard.ThrowIf.Argument.IsNull(graphicSymbolPathProvider);

            _graphicSymbolPathProvider = graphicSymbolPathProvider;
        }

        /// <summary>
        /// Asks the user for the symbol; no command when the choice is cancelled.
        /// </summary>
        protected override async CadTask<IRepositoryCommand<ConstantList<FamilyId>>?> TryCreateCommand(ViewId viewId, ConstantList<ProductInstanceId> hiddenObjectIds)
        {
            // A default, uninitialized ConstantList is rejected before the user is prompted, so an
            // invalid list never reaches the symbol choice.
            Guard.ThrowIf.Argument.IsStructNotInitialized(hiddenObjectIds.IsValid);

            // Resuming on the CAD thread makes the null check and the command creation run there
            // after the prompt returns.
            var graphicSymbolPath = await _graphicSymbolPathProvider.TryProvide().ContinueOnCadThread();
            if (graphicSymbolPath is null)
            {
                return null;
            }

            // The command carries the view id and instance ids the base passed in, together with
            // the chosen path.
            return new AddGraphicSymbolsCommand(viewId, hiddenObjectIds, graphicSymbolPath);
        }
    }
}
