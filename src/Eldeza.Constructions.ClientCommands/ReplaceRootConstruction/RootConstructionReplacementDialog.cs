/*
 * Runs the root-construction replacement for one product: find its mappings, send an analysis
 * command, show the replacement window over the result, and on confirmation send the command the
 * window built and report its outcome. Each early exit shows a message box and sends nothing
 * further. Both commands use the same commands client, which the view model also receives.
 */
namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using System.Windows;
	using Eldeza.Constructions.ClientLogic;
	using Eldeza.Constructions.Commands;
	using Eldeza.Core.Container.Attributes;
	using Eldeza.Core.Container.LifetimeScopes;
	using Eldeza.Core.Wpf;
	using Eldeza.EventBroker;
	using Eldeza.ModelsRepository.DataCache.Constructions;
	using Eldeza.ModelsRepository.DataProvider;
	using Eldeza.RepositoryCommands.Base;
	using Eldeza.RepositoryCommands.Client;
	using Prisarix.Collections.WriteProtected.Constant.List;

	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	internal sealed class RootConstructionReplacementDialog : IRootConstructionReplacementDialog
	{
		private readonly IProductConstructionMappingsProvider _mappingsProvider;
		private readonly IConcurrentRepositoryCommandsClient _commandsClient;
		private readonly IModalWindowService _modalWindowService;
		private readonly IConcurrentEventPublisher _eventPublisher;

		public RootConstructionReplacementDialog(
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

		public async Task ReplaceAsync(ProductId productId)
		{
			// Rejects an uninitialized product id before any lookup.
			Guard.ThrowIf.Argument.IsStructNotInitialized(productId.IsValid, nameof(productId));

			// Without mappings there is no root to replace, so the user gets a warning and no
			// command is sent.
			if (!_mappingsProvider.TryFindProductMappings(productId, out ProductConstructionMappingsData? product))
			{
				ShowMessage(Resources.Strings.NoRootConstruction, MessageBoxImage.Warning);
				return;
			}

			var command = new AnalyzeRootConstructionReplacementCommand(productId.ModelId);
			// ConfigureAwait(true) resumes on the captured context, which the message boxes and
			// the WPF window shown below rely on.
			var analysisResult = await _commandsClient.ExecuteCommandAsync(command).ConfigureAwait(true);

			if (analysisResult.TryGetFallibleCommandOutput(out IReadOnlyList<string> failures, out RootConstructionReplacementAnalysis? analysis) == false)
			{
				// An empty failure list still means failure, so a generic text stands in;
				// otherwise each failure gets its own line.
				string message = failures.Count == 0
					? Resources.Strings.CannotReadConstructionTree
					: string.Join(Environment.NewLine, failures);
				ShowMessage(message, MessageBoxImage.Warning);
				return;
			}

			if (analysis.NewRootCandidates.Count == 0)
			{
				ShowMessage(Resources.Strings.ReplaceRootNoCandidates, MessageBoxImage.Information);
				return;
			}

			var viewModel = new ReplaceRootConstructionViewModel(productId.ModelId, product.Name.OrUntitled(), analysis, _commandsClient);
			var window = new ReplaceRootConstructionWindow(viewModel);

			// Both false and null count as cancel, so nothing is executed.
			bool? dialogResult = _modalWindowService.ShowDialogOnOwner(window);
			if (dialogResult != true)
			{
				return;
			}

			// Built from the choices made in the window, and sent only after it closed with true.
			var commandResult = await _commandsClient.ExecuteCommandAsync(viewModel.BuildCommand()).ConfigureAwait(true);
			CommandFailureReporting.ShowFailureOrNotifyWarnings(commandResult, _modalWindowService, _eventPublisher);
		}

		/// <summary>
		/// Shared by every early exit so all use the command name as title and a single OK button.
		/// </summary>
		private void ShowMessage(string text, MessageBoxImage image)
		{
			_modalWindowService.ShowMessageBox(
				text,
				Resources.Strings.ReplaceRootConstructionCommand,
				MessageBoxButton.OK,
				image);
		}
	}
}
