/*
 * Runs the old-buildings-and-levels conversion as a project CAD command. It asks the repository
 * server for an analysis. If some product has old buildings or levels, the user confirms a
 * conversion proposal in a modal window; otherwise a command with no constructions is built. The
 * chosen command is sent to the server, and its failure or warnings are reported through the modal
 * window service and the event publisher. After each server call, the continuation returns to the
 * CAD thread before any window is shown.
 */
using System;
using System.Windows;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform.ExtensionMethods;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Constructions.ClientCommands;
using Eldeza.Constructions.ClientCommands.ConvertOldLevels;
using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.RepositoryCommands.Client;
using Prisarix;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using ClientCommandsResources = Eldeza.Constructions.ClientCommands.Resources;


namespace Eldeza.CadConstructions.CadIntegration.OldLevelsConversion
{
    /// <summary>
    /// Команда, которая конвертирует старые здания и уровни.
    /// </summary>
    [ProjectCadCommand("ELDEZA_COMMON", Name, typeof(ConvertOldBuildingsAndLevelsCommandDescriptionProvider), ModalCadCommandType.Unrestricted)]
    internal sealed class ConvertOldBuildingsAndLevelsCadCommand : IProjectCommand
    {
        /// <summary>
        /// Название команды.
        /// </summary>
        internal const string Name = "ELDEZA_CONVERT_OLD_BUILDINGS_AND_LEVELS";

        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IModalWindowService _modalWindowService;
        private readonly IConcurrentEventPublisher _eventPublisher;

        /// <exception cref="ArgumentNullException"><paramref name="commandsClient"/> == null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="modalWindowService"/> == null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="eventPublisher"/> == null.</exception>
        public ConvertOldBuildingsAndLevelsCadCommand(
            IConcurrentRepositoryCommandsClient commandsClient,
            IModalWindowService modalWindowService,
            IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));

            _commandsClient = commandsClient;
            _modalWindowService = modalWindowService;
            _eventPublisher = eventPublisher;
        }


        public CadTask InvokeAsync(CadCommandEnvironmentProvider commandEnvironment,
                                   CadDocumentCookie currentDocument)
        {
            // The command environment and document are not used, so the same conversion runs
            // whichever document is current.
            return ConvertAsync();
        }

        internal async CadTask ConvertAsync()
        {
            var analysisResult = await _commandsClient.ExecuteCommandAsync(
                new AnalyzeOldBuildingsAndLevelsCommand()).ContinueOnCadThread();

            // When the analysis has no output, the user sees a warning box and nothing is sent to
            // the server.
            if (!analysisResult.TryGetOutput(out var analysis))
            {
                _modalWindowService.ShowMessageBox(
                    ClientCommandsResources.Strings.CannotReadOldLevels,
                    ClientCommandsResources.Strings.ConvertOldLevelsWindowTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
                return;
            }

            // Example: two analyzed products with zero buildings and zero levels lead to the empty
            // command, while one product with a single level opens the dialog.
            var command = ContainsOldBuildingsOrLevels(analysis)
                ? AskForCommand(analysis)
                : CreateCleanupOnlyCommand();

            // Null only comes from AskForCommand when the dialog is not confirmed, so cancelling
            // ends the command without a second server call.
            if (command == null)
            {
                return;
            }

            var executeResult = await _commandsClient.ExecuteCommandAsync(command).ContinueOnCadThread();

            executeResult.ShowFailureOrNotifyWarnings(_modalWindowService, _eventPublisher);
        }

        private static bool ContainsOldBuildingsOrLevels(OldBuildingsAndLevelsAnalysis analysis)
        {
            foreach (var product in analysis.AnalyzedProducts)
            {
                // The first product with any building or level ends the loop; an empty product
                // list gives false.
                if (product.Buildings.Count > 0 ||
                    product.Levels.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        private ConvertOldBuildingsAndLevelsCommand AskForCommand(OldBuildingsAndLevelsAnalysis analysis)
        {
            var viewModel = new ConvertOldBuildingsAndLevelsViewModel(analysis);
            // The dialog result is nullable, and GetValueOrDefault turns null into false. Only an
            // explicit true builds the command from the view model's proposal.
            return _modalWindowService.ShowDialogOnOwner(new ConvertOldBuildingsAndLevelsWindow(viewModel))
                                      .GetValueOrDefault()
                ? viewModel.Proposal.BuildCommand()
                : null;
        }

        private static ConvertOldBuildingsAndLevelsCommand CreateCleanupOnlyCommand()
        {
            // Empty lists of new and supplemented constructions still produce a command, and it is
            // executed.
            return new ConvertOldBuildingsAndLevelsCommand(
                ConstantList<NewConstruction>.Empty,
                ConstantList<SupplementedExistingConstruction>.Empty);
        }
    }
}
