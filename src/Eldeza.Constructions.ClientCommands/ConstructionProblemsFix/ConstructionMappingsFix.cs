/*
 * Runs the interactive repair of one product's construction mappings. It reads the project and
 * product mappings, asks the repository to analyze the instances that need remapping, and shows a
 * dialog built on the resulting view model. If the user confirms, it executes the command built
 * from their choices. Every early exit shows an information or warning box instead of the dialog.
 * Awaits use ConfigureAwait(true) so each continuation resumes on the captured context, which the
 * following window and message-box calls run on.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using ConstructionResources = Eldeza.Constructions.ClientCommands.Resources.Strings;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ConstructionMappingsFix : IConstructionMappingsFix
    {
        private readonly IProductConstructionMappingsProvider _mappingsProvider;
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IModalWindowService _modalWindowService;
        private readonly IConcurrentEventPublisher _eventPublisher;

        public ConstructionMappingsFix(
            IProductConstructionMappingsProvider mappingsProvider,
            IConcurrentRepositoryCommandsClient commandsClient,
            IModalWindowService modalWindowService,
            IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(mappingsProvider, nameof(mappingsProvider));
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));

            _mappingsProvider = mappingsProvider;
            _commandsClient = commandsClient;
            _modalWindowService = modalWindowService;
            _eventPublisher = eventPublisher;
        }

        /// <summary>
        /// The two "nothing" outcomes differ on purpose: no mappings for the product gives the
        /// generic NothingToFix text, while an empty instance list or an empty row list gives
        /// NothingToRemap with the product's name.
        /// </summary>
        public async Task FixAsync(ProductId productId)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(!productId.IsEmpty(), nameof(productId));

            // False when the project has no mappings or the product is not among them; productName
            // is then null and must not be used.
            if(!TryCollectInstancesToRemap(productId, out var productName, out var instancesToRemap))
            {
                ShowMessage(ConstructionResources.NothingToFix, MessageBoxImage.Information);
                return;
            }

            // Formatted once because both the empty-list case and the empty-rows case below show
            // it.
            var nothingToRemapText = string.Format(ConstructionResources.NothingToRemap, productName);
            if(instancesToRemap.Count == 0)
            {
                ShowMessage(nothingToRemapText, MessageBoxImage.Information);
                return;
            }

            // Null means the analysis failed or reported a tree absence, and a warning box has
            // already been shown, so returning silently avoids a second message.
            var viewModel = await CreateViewModelAsync(productId, productName, instancesToRemap).ConfigureAwait(true);
            if(viewModel == null)
                return;

            // Rows can be empty even with instances to remap, because row creation skips analyses
            // for which no row can be made.
            if(viewModel.Rows.Count == 0)
            {
                ShowMessage(nothingToRemapText, MessageBoxImage.Information);
                return;
            }

            // GetValueOrDefault treats a null dialog result like a cancel, so only an explicit
            // true goes on to run the command.
            if(!_modalWindowService.ShowDialogOnOwner(new ConstructionMappingsFixWindow(viewModel)).GetValueOrDefault())
                return;

            // The command result goes straight to failure reporting, which shows failures or
            // notifies warnings through the same window service and event publisher.
            CommandFailureReporting.ShowFailureOrNotifyWarnings(
                await _commandsClient.ExecuteCommandAsync(viewModel.BuildCommand()).ConfigureAwait(true),
                _modalWindowService,
                _eventPublisher);
        }

        /// <summary>
        /// Try pattern: on true, productName is set and instancesToRemap may still be empty; on
        /// false, the list is the empty constant.
        /// </summary>
        private bool TryCollectInstancesToRemap(
            ProductId productId,
            [MaybeNullWhen(false)] out string productName,
            out ConstantList<InstanceToRemap> instancesToRemap)
        {
            if(!_mappingsProvider.TryFindProjectMappings(out var projectMappings) ||
                !projectMappings.TryGetProductMappings(productId, out var productMappings))
            {
                productName = null;
                instancesToRemap = ConstantList<InstanceToRemap>.Empty;
                return false;
            }

            productName = ObjectNames.OrUntitled(productMappings.Name);
            // The third output of the selection is discarded; only the instance list is needed
            // here.
            instancesToRemap = ConstructionRemapping.SelectInstancesToRemap(projectMappings, productMappings, out _);
            return true;
        }

        /// <summary>
        /// Sends the ids of the instances to remap to the analysis command and turns its output
        /// into a view model, or returns null after showing a warning.
        /// </summary>
        private async Task<ConstructionMappingsFixViewModel> CreateViewModelAsync(
            ProductId productId,
            string productName,
            ConstantList<InstanceToRemap> instancesToRemap)
        {
            var removedInstancesBuilder = ConstantSet.CreateBuilder<ProductInstanceId>(instancesToRemap.Count);
            foreach(var item in instancesToRemap)
                removedInstancesBuilder.Add(item.Id);

            var result = await _commandsClient.ExecuteCommandAsync<IFallibleCommandOutput<ConstructionMappingsAnalysis>>(
                new AnalyzeConstructionMappingsCommand(productId.ModelId, removedInstancesBuilder.MoveToConstant())).ConfigureAwait(true);
            if(!result.TryGetFallibleCommandOutput(out var failures, out var analysis))
            {
                // With no failure texts a generic message is shown; otherwise each failure goes on
                // its own line.
                var message = failures.Count == 0 ? ConstructionResources.CannotSelectConstructions : string.Join(Environment.NewLine, failures);
                ShowMessage(message, MessageBoxImage.Warning);
                return null;
            }

            // A successful analysis can still report that the construction tree is absent, which
            // stops the fix with a warning.
            if(analysis.TryGetTreeAbsence(out var absence))
            {
                ShowMessage(ConstructionTreeAbsenceTexts.Describe(absence), MessageBoxImage.Warning);
                return null;
            }

            return new ConstructionMappingsFixViewModel(productId.ModelId, productName, analysis.Instances, analysis.MappedInstances, instancesToRemap);
        }

        /// <summary>
        /// Every message uses the command's title as caption and a single OK button.
        /// </summary>
        private void ShowMessage(string text, MessageBoxImage image)
        {
            _modalWindowService.ShowMessageBox(
                text,
                ConstructionResources.ConstructionMappingsFixCommand,
                MessageBoxButton.OK,
                image);
        }
    }
}
