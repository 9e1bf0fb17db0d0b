/*
 * Builds the automatic trace parameters for a pair of terminal connections. It asks the repository
 * for the trace settings of the start trace and then the end trace, and reconciles their
 * system-and-construction values. When the two values differ, the user chooses between them in a
 * Yes/No/Cancel message box. A null result means the parameters could not be produced, because
 * settings were missing for either trace or the user cancelled.
 */
using System;
using System.Windows;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client;
using Strings = Eldeza.CadAutomaticTraceRouting.Commands.Resources.Strings;

namespace Eldeza.CadAutomaticTraceRouting.Commands {
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentAutomaticTraceParametersProvider : IConcurrentAutomaticTraceParametersProvider {
		private readonly IConcurrentRepositoryCommandsClient _commandsClient;

		private readonly IModalWindowService _modalWindowService;

		public ConcurrentAutomaticTraceParametersProvider(
				IConcurrentRepositoryCommandsClient commandsClient,
				IModalWindowService modalWindowService) {
			Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
			Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
			_commandsClient = commandsClient;
			_modalWindowService = modalWindowService;
		}

		public async CadTask<AutomaticTraceParameters> TryGetParametersAsync(AutomaticTraceRouteTerminalConnections connections) {
			Guard.ThrowIf.Argument.IsNull(connections, nameof(connections));

			// The end trace is only queried after the start trace has returned settings; missing
			// start settings end the whole call early.
			var startConnectionTraceSettings = await GetTraceSettingsAsync(connections.StartConnection.TraceId);
			if(startConnectionTraceSettings == null) {
				return null;
			}

			var endConnectionTraceSettings = await GetTraceSettingsAsync(connections.EndConnection.TraceId);
			if(endConnectionTraceSettings == null) {
				return null;
			}

			if(!TryReconcileSettings(startConnectionTraceSettings.SystemAndConstruction,
				endConnectionTraceSettings.SystemAndConstruction,
				out var resolvedSystemAndConstruction)) {
				return null;
			}

			return new AutomaticTraceParameters(resolvedSystemAndConstruction);
		}

		private async CadTask<TraceSettings> GetTraceSettingsAsync(ProductInstanceId traceId) {
			var result = await _commandsClient.ExecuteCommandAsync(new GetTraceSettingsCommand(traceId))
				.ContinueOnCadThread();

			// An unsuccessful command result yields null rather than an exception, and the caller
			// treats that null as no parameters.
			return result.TryGetOutput(out var settings) ? settings : null;
		}

		private bool TryReconcileSettings(
				TraceSystemAndConstruction startValue,
				TraceSystemAndConstruction endValue,
				out TraceSystemAndConstruction resolved) {
			// When the values already match, they resolve without showing the dialog.
			if(startValue.Equals(endValue)) {
				resolved = startValue;
				return true;
			}

			var issueResolution = _modalWindowService.ShowMessageBox(
				Strings.ApplyStartOrEndSystemAndConstructionQuestion,
				Strings.SystemAndConstructionDontMatch,
				MessageBoxButton.YesNoCancel,
				MessageBoxImage.None);

			switch(issueResolution) {
				case MessageBoxResult.Yes:
					resolved = startValue;
					return true;

				case MessageBoxResult.No:
					resolved = endValue;
					return true;

				// Cancel, or any other dialog result such as closing the box, returns false with a
				// default value, so the caller returns null.
				default:
					resolved = default;
					return false;
			}
		}
	}
}
