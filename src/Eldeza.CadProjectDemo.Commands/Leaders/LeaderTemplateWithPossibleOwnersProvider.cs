/*
 * Finds a leader template and the product instances it can attach to, for a given set of candidate
 * instances in the current view. The first public method asks the repository commands client for
 * every matching template and keeps those with any match. It then either returns a lone, unused
 * template directly or lets the user choose from a sorted dialog. The second method queries a
 * single template already chosen and shows a mismatch window when no instance fits. Command
 * failures become error notifications through the event publisher, and every unsuccessful path
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.CadProjectDemo.Commands.Leaders.NotificationWindow;
using Eldeza.CadProjectDemo.Commands.Leaders.QueryDialog;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using Prisarix.StructLinq;

namespace Eldeza.CadProjectDemo.Commands.Leaders
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class LeaderTemplateWithPossibleOwnersProvider : ILeaderTemplateWithPossibleOwnersProvider
    {
        private readonly IModalWindowService _modalWindowService;
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;

        /// <summary>
        /// All three dependencies are required, and each is checked before any field is set.
        /// </summary>
        public LeaderTemplateWithPossibleOwnersProvider(
            IModalWindowService modalWindowService,
            IConcurrentEventPublisher eventPublisher,
            IConcurrentRepositoryCommandsClient commandsClient)
        {
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));

            _modalWindowService = modalWindowService;
            _eventPublisher = eventPublisher;
            _commandsClient = commandsClient;
        }

        public async CadTask<LeaderWithPossibleOwners?> TryGetLeaderTemplateWithPossibleOwnersFromUser(
            ConstantList<ProductInstanceId> possibleInstancesToAttachLeaderTo,
            ViewId currentViewId)
        {
            // The list is a struct, so a default instance is rejected through its IsValid flag
            // rather than a null check.
            Guard.ThrowIf.Argument.IsStructNotInitialized(possibleInstancesToAttachLeaderTo.IsValid, nameof(possibleInstancesToAttachLeaderTo));

            // If the command fails, this returns an empty list after publishing the error. The
            // code below then also publishes the no-matching-template notification, so the user
            // sees two messages.
            IReadOnlyList<LeaderTemplateMatchingInfo> templateInfos = await GetMatchableLeaderTemplateProducts(
                possibleInstancesToAttachLeaderTo,
                currentViewId);

            List<LeaderTemplateDialogItem> leaderTemplateItems = templateInfos
                .Select(info => CreateLeaderTemplateItem(info))
                .ToList();

            if (leaderTemplateItems.IsEmpty())
            {
                _eventPublisher.PublishNotification(Strings.NoMatchingLeaderTemplateFound, NotificationLevel.Error);
                return null;
            }

            // The dialog is skipped only when exactly one template is found and it is not in use.
            // A single template marked in use still goes through the dialog.
            if (leaderTemplateItems.TryGetSingle(out LeaderTemplateDialogItem? preselectedItem)
                && !preselectedItem.InUse)
            {
                return new LeaderWithPossibleOwners(preselectedItem.Id, preselectedItem.Instances);
            }

            // Sorting is needed only for display, so it happens after the single-item shortcut.
            leaderTemplateItems.Sort(new LeaderTemplateDialogItemComparer());

            var viewModel = new LeaderTemplateSelectionQueryDialogViewModel(leaderTemplateItems);
            var dialog = new AddingLeaderByTemplateQueryDialog(viewModel);
            var dialogResult = _modalWindowService.ShowDialogOnOwner(dialog);

            // The dialog result is a nullable bool. Cancel, closing, or no selected item all end
            // in null.
            if (dialogResult == true
                && viewModel.TypedSelectedItem is LeaderTemplateDialogItem item)
            {
                return new LeaderWithPossibleOwners(item.Id, item.Instances);
            }

            return null;
        }

        /// <summary>
        /// The result carries the chosen template's id together with its matching instances, or
        /// null if the query fails or nothing matches.
        /// </summary>
        public async CadTask<LeaderWithPossibleOwners?> TryGetPossibleOwnersForSelectedLeaderTemplate(
            ModelId selectedLeaderTemplateId,
            ConstantList<ProductInstanceId> possibleInstancesToAttachLeaderTo,
            ViewId currentViewId)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(possibleInstancesToAttachLeaderTo.IsValid, nameof(possibleInstancesToAttachLeaderTo));

            // The extra template id narrows the query to the chosen template. The continuation
            // resumes on the CAD thread before the result is read or any window is shown.
            var result = await _commandsClient.ExecuteCommandAsync(new GetLeaderTemplatesWithMatchingInfoCommand(
                possibleInstancesToAttachLeaderTo,
                currentViewId,
                selectedLeaderTemplateId)).ContinueOnCadThread();

            if (!result.TryGetAndHandleCommandOutput(
                error => _eventPublisher.PublishNotification(error, NotificationLevel.Error),
                out LeaderTemplatesMatchingInfo data))
            {
                return null;
            }

            // Querying one template must return exactly one entry. The invariant check fails with
            // a named message before Single would throw its own generic exception.
            Guard.ThrowIf.Invariant.Failed(data.Templates.Count == 1, $"{nameof(data)}.{nameof(data.Templates)}.{nameof(data.Templates.Count)} != 1");
            LeaderTemplateMatchingInfo leaderTemplate = data.Templates.Single();
            // When nothing matches, the window reports whether the cause is graphical layout and
            // lists the family mismatches. The method returns null whatever the user does in that
            // window.
            if (leaderTemplate.MatchingInstances.IsEmpty)
            {
                var notificationViewModel = new OptionMismatchesNotificationViewModel(
                    leaderTemplate.MismatchInfo.IsGraphicalLayout,
                    leaderTemplate.MismatchInfo.FamilyMismatches);
                var notificationWindow = new OptionMismatchesNotificationWindow(notificationViewModel);
                _modalWindowService.ShowDialogOnOwner(notificationWindow);
                return null;
            }

            return new LeaderWithPossibleOwners(leaderTemplate.ViewId, leaderTemplate.MatchingInstances);
        }

        /// <summary>
        /// All over an empty MatchingInstances returns true, so a template with no matching
        /// instances would count as already attached everywhere.
        /// </summary>
        private static LeaderTemplateDialogItem CreateLeaderTemplateItem(LeaderTemplateMatchingInfo leaderTemplateMatchingInfo)
        {
            ViewId viewId = leaderTemplateMatchingInfo.ViewId;
            string templateName = leaderTemplateMatchingInfo.TemplateProductName;
            bool leaderAlreadyAttachedToEachInstance = leaderTemplateMatchingInfo
                .MatchingInstances
                .All(instance => instance.LeaderAlreadyAttached);

            return new LeaderTemplateDialogItem(
                templateName,
                viewId,
                leaderAlreadyAttachedToEachInstance,
                leaderTemplateMatchingInfo.MatchingInstances);
        }

        /// <summary>
        /// Command errors are published here and turned into an empty list, so callers only have to
        /// handle emptiness.
        /// </summary>
        private async CadTask<IReadOnlyList<LeaderTemplateMatchingInfo>> GetMatchableLeaderTemplateProducts(
            ConstantList<ProductInstanceId> instancesToAttachTo,
            ViewId currentViewId)
        {
            var result = await _commandsClient.ExecuteCommandAsync(
                new GetLeaderTemplatesWithMatchingInfoCommand(
                    instancesToAttachTo,
                    currentViewId)).ContinueOnCadThread();

            if (!result.TryGetAndHandleCommandOutput(
                error => _eventPublisher.PublishNotification(error, NotificationLevel.Error),
                out LeaderTemplatesMatchingInfo data))
            {
                return Array.Empty<LeaderTemplateMatchingInfo>();
            }
            else
            {
                // Drops templates with no matching instance, so every item that reaches the dialog
                // has something to attach to.
                return data.Templates
                    .Where(template => template.AnyMatching)
                    .ToList();
            }
        }
    }
}
