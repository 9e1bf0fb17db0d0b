/*
 * Asks the user to pick the start connection point and then the end connection point of an
 * automatic trace route in the CAD drawing, and returns the pair, or null when the user cancels
 * either pick. Each pick loops until the user points at an object that has a connection point
 * which is not a surface connection. A miss only publishes a warning notification and asks again.
 * The target reactor is shared state: it is reset before every point request and queried
 * afterwards to learn which object was hit.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadTraceRouting.Common;
using Eldeza.CadTraceRouting.Common.MonitorInputPoint;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Notification;
using Prisarix.CadInterop.Services;
using Prisarix.Common.StringFormatUtils;
using Prisarix.Common.ValueObjects.Common;
using Strings = Eldeza.CadAutomaticTraceRouting.Commands.Resources.Strings;

namespace Eldeza.CadAutomaticTraceRouting.Commands {
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentAutomaticTraceRouteTerminalConnectionsSelector : IConcurrentAutomaticTraceRouteTerminalConnectionsSelector {
		private readonly IConcurrentTraceConnectionPointProvider _connectionPointProvider;

		private readonly IConcurrentObjectTargetReactor _targetReactor;

		private readonly IConcurrentEventPublisher _eventPublisher;

		public ConcurrentAutomaticTraceRouteTerminalConnectionsSelector(
				IConcurrentTraceConnectionPointProvider connectionPointProvider,
				IConcurrentObjectTargetReactor targetReactor,
				IConcurrentEventPublisher eventPublisher) {
			Guard.ThrowIf.Argument.IsNull(connectionPointProvider, nameof(connectionPointProvider));
			Guard.ThrowIf.Argument.IsNull(targetReactor, nameof(targetReactor));
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));

			_connectionPointProvider = connectionPointProvider;
			_targetReactor = targetReactor;
			_eventPublisher = eventPublisher;
		}

		public async CadTask<AutomaticTraceRouteTerminalConnections> TrySelectTerminalConnectionsAsync(
				CadCommandEnvironmentProvider provider,
				ProjectDocumentCommandParameters parameters) {
			Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
			Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

			// Cancelling the start pick returns null straight away, so the end point is never
			// requested.
			var startConnection = await TryAcquireConnectionAsync(provider, parameters,
				Strings.SelectStartConnectionPoint);

			if(startConnection == null) {
				return null;
			}

			var endConnection = await TryAcquireConnectionAsync(provider, parameters, Strings.SelectEndConnectionPoint);
			if(endConnection == null) {
				return null;
			}

			return new AutomaticTraceRouteTerminalConnections(startConnection, endConnection);
		}

		private async CadTask<ConnectionForJointElement> TryAcquireConnectionAsync(
				CadCommandEnvironmentProvider provider,
				ProjectDocumentCommandParameters parameters,
				string prompt) {
			// The drawing scale is read once and reused for every retry of this pick.
			var dwgScale = parameters.DwgViewDataEntry.GetDwgScaleOrDefault();

			while(true) {
				// Resetting at the top of every pass means each retry starts from a cleared
				// reactor.
				_targetReactor.Reset();
				var cadEnvironment = provider.CadEnvironment;
				var inputManager = cadEnvironment.InputManager;

				// A false return from TryGetPoint ends this pick and, through the caller, ends the
				// whole selection with null.
				if(!inputManager.TryGetPoint(parameters.Document, (double)dwgScale, prompt, out var point,
					out var monitorData)) {
					return null;
				}

				var targetId = _targetReactor.GetTarget(provider.CadEnvironment);
				if(targetId == null) {
					_eventPublisher.PublishNotification(Strings.NoObjectConnectionPointAtSpecifiedPoint, NotificationLevel.Warning);
					// When no object is under the point, the user is warned and prompted again
					// instead of the pick failing.
					continue;
				}

				var connectionPointParameters =
					await _connectionPointProvider.TryGetTraceConnectionPointAsync(targetId.Value, point, null);

				// A null result and a surface connection both fall through to the same warning,
				// and the loop then asks for another point.
				if(connectionPointParameters != null && !connectionPointParameters.IsSurfaceConnection()) {
					return connectionPointParameters.ConnectionForJointElement;
				}

				_eventPublisher.PublishNotification(Strings.NoObjectConnectionPointAtSpecifiedPoint, NotificationLevel.Warning);
			}
		}
	}
}
