/*
 * Decides which clone sources a paste into a product view actually copies. Resolve runs an
 * analysis command through the repository commands client and blocks until it returns. It then
 * rejects a failed analysis or a copy from a construction into a non-construction, and passes the
 * sources through unchanged when the analysis is empty. Otherwise it builds a
 * CopyConstructionsModel: when no user choice is needed, the model's automatic shift and summary
 * are published as notifications, and when a choice is needed a modal window asks the user to
 * confirm. The result is the model's BuildResolvedSources, or an empty list when the user cancels.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.Commands;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using JetBrains.Annotations;
using Eldeza.RepositoryCommands.Client;
using Eldeza.RepositoryCommands.Base;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Functional;
using Eldeza.Notification;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions
{
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	[UsedImplicitly]
	internal sealed class ConstructionCloneSourcesResolver : ICloneSourcesResolver
	{
		private readonly IConcurrentRepositoryCommandsClient _commandsClient;
		private readonly IModalWindowService _modalWindowService;
		private readonly IConcurrentEventPublisher _eventPublisher;

		public ConstructionCloneSourcesResolver(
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

		public Fallible<ConstantList<CloneSourceInfo>> Resolve(
			ModelId destinationProductId,
			ViewId destinationViewId,
			ConstantList<CloneSourceInfo> sources)
		{
			// sources is a struct, so a default value whose IsValid is false is rejected by the
			// guard before any other check runs.
			Guard.ThrowIf.Argument.IsStructNotInitialized(sources.IsValid, nameof(sources));

			// Empty input succeeds at once, without running the analysis command or showing any
			// window.
			if (sources.Count == 0)
				return Fallible<ConstantList<CloneSourceInfo>>.Success(sources);

			// A failed command result becomes a generic failure message; the command's own error
			// is not passed on.
			if (!AnalyzeSynchronously(destinationProductId, destinationViewId, sources).TryGetOutput(out ConstructionCloneSourcesAnalysis analysis))
				return Fallible<ConstantList<CloneSourceInfo>>.Failure(Strings.CannotSelectConstructions);

			// Checked before IsEmpty, so this rejection applies even when the analysis would
			// otherwise count as empty.
			if (analysis.IsCopiedFromConstructionIntoNonConstruction)
				return Fallible<ConstantList<CloneSourceInfo>>.Failure(Strings.CopyFromConstructionIntoNonConstructionRejected);

			// Nothing construction-related needs resolving, so the sources are returned as given.
			if (analysis.IsEmpty)
				return Fallible<ConstantList<CloneSourceInfo>>.Success(sources);

			// A null model means the user cancelled. That is reported as success with an empty
			// list, so the paste copies nothing rather than failing.
			CopyConstructionsModel model = CreateConfirmedModel(analysis, sources);
			return model == null
				? Fallible<ConstantList<CloneSourceInfo>>.Success(ConstantList<CloneSourceInfo>.Empty)
				: Fallible<ConstantList<CloneSourceInfo>>.Success(model.BuildResolvedSources());
		}

		/// <summary>
		/// When no choice is needed the model already decided everything and only its
		/// notifications are published, otherwise the user confirms the copy in the window.
		/// <c>null</c> is returned only when the user cancels it, which makes the whole paste do nothing.
		/// </summary>
		[CanBeNull]
		private CopyConstructionsModel CreateConfirmedModel(
			ConstructionCloneSourcesAnalysis analysis,
			ConstantList<CloneSourceInfo> sources)
		{
			var model = new CopyConstructionsModel(analysis, sources);

			// Without a window the user never sees the automatic decisions, so they are reported
			// as notifications instead.
			if (!model.RequiresChoice)
			{
				PublishAutoShiftWithoutWindow(model.Placement.ShiftOrigin);
				PublishSummaryWithoutWindow(model.Summary);
				return model;
			}

			if (!TryConfirmInWindow(model))
				return null;

			// After confirmation, only the summary's losses not chosen by the user raise a
			// warning. The per-category warnings used without the window are not published here.
			if (model.Summary.HasLossesNotChosenByUser)
				_eventPublisher.PublishNotification(model.Summary.Text, NotificationLevel.Warning);

			return model;
		}

		private ICommandResult<ConstructionCloneSourcesAnalysis> AnalyzeSynchronously(
			ModelId destinationProductId,
			ViewId destinationViewId,
			ConstantList<CloneSourceInfo> sources)
		{
			var command = new AnalyzeConstructionCloneSourcesCommand(destinationProductId, destinationViewId, sources);

			// GetAwaiter().GetResult() blocks the calling thread on the async command, which keeps
			// Resolve synchronous for its callers.
			return _commandsClient
				.ExecuteCommandAsync<ConstructionCloneSourcesAnalysis>(command)
				.GetAwaiter()
				.GetResult();
		}

		private bool TryConfirmInWindow(CopyConstructionsModel model)
		{
			var viewModel = new CopyConstructionsViewModel(model);
			var window = new CopyConstructionsWindow(viewModel);

			// A dialog result without a value counts as false, the same as a cancel.
			return _modalWindowService.ShowDialogOnOwner(window).GetValueOrDefault();
		}

		private void PublishAutoShiftWithoutWindow(ObjectGroups.CopyShiftOrigin shiftOrigin)
		{
			// Any other shift origin publishes nothing.
			switch (shiftOrigin)
			{
				case ObjectGroups.CopyShiftOrigin.AutoShiftToSingleCandidate:
					_eventPublisher.PublishNotification(Strings.CopyAutoShiftedToSingleConstruction);
					break;

				case ObjectGroups.CopyShiftOrigin.AutoShiftToCurrentConstruction:
					_eventPublisher.PublishNotification(Strings.CopyAutoShiftedToCurrentConstruction);
					break;
			}
		}

		private void PublishSummaryWithoutWindow(CopySummary summary)
		{
			// Each of the four summary categories becomes its own warning, and only when the
			// summary supplies text for it, so zero to four notifications may appear.
			if (summary.TryGetRejectedRootsText(out TextWithNames rejectedText))
				_eventPublisher.PublishNotification(rejectedText.Text, NotificationLevel.Warning);

			if (summary.TryGetNotCopiedAndLosingBindingText(out string notCopiedText))
				_eventPublisher.PublishNotification(notCopiedText, NotificationLevel.Warning);

			if (summary.TryGetObjectsMappedToRemovedConstructionsText(out string removedMappingText))
				_eventPublisher.PublishNotification(removedMappingText, NotificationLevel.Warning);

			if (summary.TryGetObjectsBoundToRemovedConstructionsText(out string removedBindingText))
				_eventPublisher.PublishNotification(removedBindingText, NotificationLevel.Warning);
		}
	}
}
