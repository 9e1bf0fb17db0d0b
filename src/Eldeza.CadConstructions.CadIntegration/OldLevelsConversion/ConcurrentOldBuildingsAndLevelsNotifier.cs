/*
 * Keeps at most one ongoing warning message in the project notification log, matching what the
 * cached old-buildings-and-levels data says about the current repository. The constructor
 * evaluates the cache once, OnRaise re-evaluates it on every cache change event, and disposal
 * hides the message. All three paths take _syncRoot, so the message handle and its kind always
 * change together. A message's resolve action sends the conversion CAD command to the active
 * document, with a separate resource string for the remove-products case.
 */
using System;
using System.Threading.Tasks;
using Eldeza.CadCommands.Utils;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.Notification;
using Prisarix;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;
using ClientCommandsResources = Eldeza.Constructions.ClientCommands.Resources;


namespace Eldeza.CadConstructions.CadIntegration.OldLevelsConversion
{
    /// <summary>
    /// Оповещает конкурентный обработчик уведомлений (лог) о создании уведомлений о старых уровнях и зданиях в проекте.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentOldBuildingsAndLevelsNotifier
        : BaseDisposable, IConcurrentEventSubscriber<IDataCacheEntry<ProjectOldBuildingsAndLevelsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
    {
        private readonly IConcurrentDataCache<ProjectOldBuildingsAndLevelsData> _projectOldBuildingsAndLevelsCache;
        private readonly IConcurrentServerRepository _serverRepository;
        private readonly IConcurrentNotificationLog _notificationLog;
        private readonly IConcurrentCadCommandFromProjectExplorerExecutor _commandExecutor;

        private readonly object _syncRoot = new object();

        /// <summary>
        /// Handle of the message currently in the log, or null. Disposing it is how
        /// HideNotification removes the message, and _shownKind records the kind it was shown for.
        /// </summary>
        private IHideable _shownMessage;
        private OldBuildingsAndLevelsNotificationKind _shownKind;

        /// <summary>
        /// Product entry that the last full scan found to hold old instances. It lets
        /// HasOldBuildingOrLevelInstances skip the scan while that product is still in the project
        /// and still reports instances.
        /// </summary>
        private IDataCacheEntry<ProductOldBuildingsAndLevelsData> _lastProductWithOldInstances;


        /// <exception cref="ArgumentNullException"><paramref name="projectOldBuildingsAndLevelsCache"/> == null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="serverRepository"/> == null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="notificationLog"/> == null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="commandExecutor"/> == null.</exception>
        public ConcurrentOldBuildingsAndLevelsNotifier(
            IConcurrentDataCache<ProjectOldBuildingsAndLevelsData> projectOldBuildingsAndLevelsCache,
            IConcurrentServerRepository serverRepository,
            IConcurrentNotificationLog notificationLog,
            IConcurrentCadCommandFromProjectExplorerExecutor commandExecutor)
        {
            Guard.ThrowIf.Argument.IsNull(projectOldBuildingsAndLevelsCache, nameof(projectOldBuildingsAndLevelsCache));
            Guard.ThrowIf.Argument.IsNull(serverRepository, nameof(serverRepository));
            Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
            Guard.ThrowIf.Argument.IsNull(commandExecutor, nameof(commandExecutor));

            _projectOldBuildingsAndLevelsCache = projectOldBuildingsAndLevelsCache;
            _serverRepository = serverRepository;
            _notificationLog = notificationLog;
            _commandExecutor = commandExecutor;

            // Evaluating here shows a message for data that was already cached before the first
            // change event arrives.
            UpdateNotification();
        }


        public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            // The event arguments are ignored: any change triggers a full re-evaluation. The work
            // is done synchronously, so the returned task is already complete.
            UpdateNotification();
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        protected override void FreeManagedResources()
        {
            // Taking the lock keeps disposal from interleaving with an UpdateNotification that is
            // replacing the message on another thread.
            lock (_syncRoot)
            {
                HideNotification();
            }
        }


        private void UpdateNotification()
        {
            lock (_syncRoot)
            {
                // A false result means the answer is not yet known because some product data is
                // still uncalculated. The current message is then left as it is rather than
                // hidden. An unchanged kind also keeps the existing message instead of recreating
                // it.
                if (!TrySelectNotificationKind(out var kind) ||
                    kind == _shownKind)
                {
                    return;
                }

                // Example: with OldBuildingOrLevelProducts shown and
                // ReferencesToOldBuildingsOrLevels selected, the old message is hidden and the new
                // one shown. Selecting None only hides it and leaves _shownKind at None.
                HideNotification();

                if (kind != OldBuildingsAndLevelsNotificationKind.None)
                {
                    _shownMessage = ShowNotification(kind);
                    _shownKind = kind;
                }
            }
        }

        /// <summary>
        /// Chooses by priority. No cached project data gives None. Instances in any product win
        /// even while other products are uncalculated. Otherwise the result stays undetermined
        /// (false) until every product is calculated. After that, references from profiles or
        /// templates come before available old products. Returns true whenever kind is a final
        /// decision.
        /// </summary>
        private bool TrySelectNotificationKind(out OldBuildingsAndLevelsNotificationKind kind)
        {
            if (!_projectOldBuildingsAndLevelsCache.TryGetCachedData(_serverRepository.RepositoryId, out var project))
            {
                kind = OldBuildingsAndLevelsNotificationKind.None;
                return true;
            }

            if (HasOldBuildingOrLevelInstances(project, out var isEveryProductCalculated))
            {
                kind = OldBuildingsAndLevelsNotificationKind.OldBuildingOrLevelInstances;
                return true;
            }

            // Without full data, a product not yet read could still hold instances, so neither
            // references nor products can be reported yet.
            if (!isEveryProductCalculated)
            {
                kind = OldBuildingsAndLevelsNotificationKind.None;
                return false;
            }

            if (project.HasProfilesOrTemplatesReferringToOldBuildingsOrLevels)
            {
                kind = OldBuildingsAndLevelsNotificationKind.ReferencesToOldBuildingsOrLevels;
            }
            else
            {
                kind = project.HasAvailableOldBuildingOrLevelProducts
                    ? OldBuildingsAndLevelsNotificationKind.OldBuildingOrLevelProducts
                    : OldBuildingsAndLevelsNotificationKind.None;
            }

            return true;
        }

        /// <param name="project">Проект.</param>
        /// <param name="isEveryProductCalculated">
        /// Признак того, что всем изделиям <paramref name="project"/> рассчитаны данные, которые довольно сложно получить.
        /// </param>
        /// <returns>Признак того, что в изделиях <paramref name="project"/> имееются экземпляры старых зданий и уровней.</returns>
        private bool HasOldBuildingOrLevelInstances(ProjectOldBuildingsAndLevelsData project,
                                                    out bool isEveryProductCalculated)
        {
            // Starts true and only turns false when the full scan meets a product whose data is
            // null.
            isEveryProductCalculated = true;

            // Используем кэширование последнего изделия, который установлено наличие в нем старых зданий и уровней.
            // Это обусловлено тем, что в некоторых проекта данная процедура занимает довольно много времени и такое кэширование позволяет её значительно ускорить.

            if (_lastProductWithOldInstances != null &&
                project.NonConstructionProducts.Contains(_lastProductWithOldInstances))
            {
                // The cached entry is re-read because its data may have changed since it was
                // stored. If it no longer reports instances, the full scan runs.
                var data = _lastProductWithOldInstances.GetData();
                if (data != null && data.HasOldBuildingOrLevelInstances)
                {
                    return true;
                }
            }

            // Обнуляем кэшированное значение, так как при расчёте в любом случае должен быть прочитан экземпляр обновлённого данных.
            _lastProductWithOldInstances = null;

            // The scan stops at the first product with instances, so isEveryProductCalculated then
            // reflects only the products before it. TrySelectNotificationKind ignores the flag in
            // that case.
            foreach (var productData in project.NonConstructionProducts)
            {
                var product = productData.GetData();
                // Uncalculated products are skipped, not treated as free of old instances, and
                // they mark the result incomplete. Example: product A with null data and product B
                // without instances give false with isEveryProductCalculated false, so the caller
                // returns an undetermined result.
                if (product == null)
                {
                    isEveryProductCalculated = false;
                    continue;
                }

                if (product.HasOldBuildingOrLevelInstances)
                {
                    _lastProductWithOldInstances = productData;
                    return true;
                }
            }

            return false;
        }

        private IHideable ShowNotification(OldBuildingsAndLevelsNotificationKind kind)
        {
            // The resolve action chosen by kind is attached so the user can start the matching
            // command from the warning itself.
            var message = new OngoingNotificationMessage(
                GetText(kind),
                NotificationLevel.Warning,
                DateTime.Now,
                CreateResolveAction(kind),
                null);

            return _notificationLog.ShowOngoingMessage(message);
        }

        private static string GetText(OldBuildingsAndLevelsNotificationKind kind)
        {
            switch (kind)
            {
                case OldBuildingsAndLevelsNotificationKind.OldBuildingOrLevelInstances:
                    return ClientCommandsResources.Strings.OldLevelsNotification;
                case OldBuildingsAndLevelsNotificationKind.ReferencesToOldBuildingsOrLevels:
                    return ClientCommandsResources.Strings.OldLevelReferencesNotification;
                case OldBuildingsAndLevelsNotificationKind.OldBuildingOrLevelProducts:
                    return ClientCommandsResources.Strings.OldLevelProductsNotification;
                case OldBuildingsAndLevelsNotificationKind.None:
                    // None is never shown, because UpdateNotification only calls ShowNotification
                    // for other kinds. Reaching this case means that rule was broken.
                    throw new InvalidOperationException("No notification is shown without old buildings or levels");
                default:
                    throw new ArgumentOutOfRangeException(nameof(kind), kind, null);
            }
        }

        private NotificationMessageResolveAction CreateResolveAction(OldBuildingsAndLevelsNotificationKind kind)
        {
            // Only the old-products case offers removal; instances and references both offer
            // conversion. Both actions send the same CAD command and differ in the resource string
            // passed with it, the button caption and the image.
            if (kind == OldBuildingsAndLevelsNotificationKind.OldBuildingOrLevelProducts)
            {
                return new NotificationMessageResolveAction(
                    SendConvertCommandToRemoveProducts,
                    ClientCommandsResources.Strings.RemoveOldLevelProducts,
                    Resources.Images.Delete);
            }

            return new NotificationMessageResolveAction(
                SendConvertCommand,
                ClientCommandsResources.Strings.ConvertOldLevelsConvert,
                Resources.Images.Convert);
        }

        private void HideNotification()
        {
            // The handle is null when nothing is shown, so repeated calls do nothing more.
            // Resetting _shownKind to None lets the next update show any other kind again.
            _shownMessage?.Dispose();
            _shownMessage = null;
            _shownKind = OldBuildingsAndLevelsNotificationKind.None;
        }

        private void SendConvertCommand()
        {
            // Runs from the message's resolve action. The command name ties this notifier to
            // ConvertOldBuildingsAndLevelsCadCommand.
            _commandExecutor.SendCommandToCurrentActiveDocument(
                ConvertOldBuildingsAndLevelsCadCommand.Name,
                ClientCommandsResources.Strings.OpenViewToConvertOldLevels);
        }

        private void SendConvertCommandToRemoveProducts()
        {
            _commandExecutor.SendCommandToCurrentActiveDocument(
                ConvertOldBuildingsAndLevelsCadCommand.Name,
                ClientCommandsResources.Strings.OpenViewToRemoveOldLevelProducts);
        }
    }
}
