/*
 * Keeps ongoing error notifications in step with the unique-id violations reported for products
 * and families, one notification per violating instance. The constructor and each top-level
 * project event run a full resync through UpdateNotifications. That resync reads the repository's
 * violation data, hides messages whose instance no longer has a violation, and shows messages for
 * instances not yet tracked. Per-entry cache events only refresh the text of messages already
 * being shown, so a brand-new violation waits for the next full resync. Both dictionaries are
 * shared state, and every event handler and disposal touches them only inside the _syncRoot lock.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ModelIdViolations;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.ProjectErrorsNotification.Resources;
using Prisarix.Scaffolding;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Eldeza.ProjectErrorsNotification
{
    [Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
    internal sealed class ConcurrentIdViolationsNotifier
        : BaseDisposable,
        IConcurrentEventSubscriber<IDataCacheEntry<IProjectUniqueIdViolationsData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<IProductUniqueIdViolationData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<IFamilyUniqueIdViolationData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
    {
        private readonly IConcurrentDataCache<IProductUniqueIdViolationData> _productIdViolationsDataCache;
        private readonly IConcurrentDataCache<IFamilyUniqueIdViolationData> _familyIdViolationsDataCache;
        private readonly IConcurrentClientRepository _clientRepository;
        private readonly IConcurrentNotificationLog _notificationLog;
        /// <summary>
        /// Maps each violating instance to the handle of its shown message and that message's text.
        /// The text is kept so a refresh can tell whether the message actually changed.
        /// </summary>
        private readonly Dictionary<InstanceId, (IHideable Cookie, string Text)> _productViolationMessagesCookies = [];
        private readonly Dictionary<InstanceId, (IHideable Cookie, string Text)> _familyViolationMessagesCookies = [];
        /// <summary>
        /// Serializes the event handlers and disposal, because the event strategy may deliver
        /// events on any thread.
        /// </summary>
        private readonly object _syncRoot = new();

        public ConcurrentIdViolationsNotifier(
            IConcurrentClientRepository clientRepository,
            IConcurrentDataCache<IProductUniqueIdViolationData> productIdViolationsDataCache,
            IConcurrentDataCache<IFamilyUniqueIdViolationData> familyIdViolationsDataCache,
            IConcurrentNotificationLog notificationLog)
        {
            Guard.ThrowIf.Argument.IsNull(notificationLog);
            Guard.ThrowIf.Argument.IsNull(productIdViolationsDataCache);
            Guard.ThrowIf.Argument.IsNull(familyIdViolationsDataCache);
            Guard.ThrowIf.Argument.IsNull(clientRepository);

            _clientRepository = clientRepository;
            _productIdViolationsDataCache = productIdViolationsDataCache;
            _notificationLog = notificationLog;
            _familyIdViolationsDataCache = familyIdViolationsDataCache;

            // Shows the violations that already exist when the object is created, before any
            // change event arrives.
            this.UpdateNotifications();
        }

        Task IConcurrentEventSubscriber<IDataCacheEntry<IProjectUniqueIdViolationsData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
        {
            lock(_syncRoot)
            {
                // A project-level change can add or remove whole violations, so the full resync
                // runs rather than a per-entry refresh.
                this.UpdateNotifications();
            }

            return Task.CompletedTask;
        }

        Task IConcurrentEventSubscriber<IDataCacheEntry<IProductUniqueIdViolationData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack);

            lock (_syncRoot)
            {
                // Only refreshes products that already have a message; products not yet tracked
                // are left for UpdateNotifications.
                this.InvalidateActiveMessages(pack, _productIdViolationsDataCache, _productViolationMessagesCookies, CreateMessageText);
            }

            return Task.CompletedTask;
        }

        Task IConcurrentEventSubscriber<IDataCacheEntry<IFamilyUniqueIdViolationData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack);
            
            lock (_syncRoot)
            { 
                this.InvalidateActiveMessages(pack, _familyIdViolationsDataCache, _familyViolationMessagesCookies, CreateMessageText);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Handles each instance once, even when the batched pack holds several events for it. For
        /// example, events for A, A and B process A and B once each. An instance is skipped unless
        /// it has a cache entry, already has a tracked message, and its data can be read. When the
        /// rebuilt text differs, the old message is disposed and replaced by a new one under the
        /// same key. For example, a name list growing from "X, Y" to "X, Y, Z" causes a
        /// replacement, while an identical text keeps the existing message.
        /// </summary>
        private void InvalidateActiveMessages<T>(EventPack<AnyLevelDataCacheChangedEventArgs> pack, IConcurrentDataCache<T> idViolationsDataCache, IDictionary<InstanceId, (IHideable Cookie, string Text)> violationMessagesCookies, Func<T, string> createMessageTextFunc) where T : class, IDataWithInnerEntries
        {
            foreach (var instanceId in pack.Select(p => p.EventArgs.InstanceId).Distinct())
            {
                if (idViolationsDataCache.TryGetCacheEntry(instanceId, out var idViolationEntry)
                    && violationMessagesCookies.TryGetValue(idViolationEntry.Id, out var previousData)
                    && idViolationEntry.TryGetData(out var newData))
                {
                    var newMessageText = createMessageTextFunc(newData);

                    // Ordinal comparison, so any character-level difference in names counts as a
                    // change.
                    if (!previousData.Text.Equals(newMessageText, StringComparison.Ordinal))
                    {
                        previousData.Cookie.Dispose();
                        var cookie = this.ShowNotification(newMessageText);
                        violationMessagesCookies[idViolationEntry.Id] = new(cookie, newMessageText);
                    }
                }
            }
        }

        private void UpdateNotifications()
        {
            // Both update passes use this single snapshot, so products and families are compared
            // against the same repository state.
            var uniqueIdViolationsData = _clientRepository.GetUniqueIdViolationsData();

            this.UpdateProductNotifications(uniqueIdViolationsData);
            this.UpdateFamiliesNotifications(uniqueIdViolationsData);
        }

        private void UpdateFamiliesNotifications(IProjectUniqueIdViolationsData uniqueIdViolationsData)
        {
            // Entries whose data can't be read are left out of this set. If such an instance
            // already has a message, that message is hidden by the removal pass below.
            Dictionary<InstanceId, IFamilyUniqueIdViolationData> familyViolations = [];

            foreach (var p in uniqueIdViolationsData.FamilyUniqueIdViolations)
            {
                if (p.TryGetData(out var idViolationData))
                {
                    familyViolations[p.Id] = idViolationData;
                }
            }

            // Removal runs before addition. Instances present in both the set and the dictionary
            // are untouched, so their text is not refreshed here; that happens only through
            // InvalidateActiveMessages.
            foreach (var (instanceId, _) in _familyViolationMessagesCookies.Where(c => !familyViolations.ContainsKey(c.Key)))
            {
                _familyViolationMessagesCookies.Remove(instanceId, out var message);
                message.Cookie.Dispose();
            }

            // Shows a message only for violations without an entry, so a repeated resync does not
            // duplicate messages.
            foreach (var (instanceId, idViolationData) in familyViolations.Where(d => !_familyViolationMessagesCookies.ContainsKey(d.Key)))
            {
                var messageText = CreateMessageText(idViolationData);
                var cookie = this.ShowNotification(messageText);
                _familyViolationMessagesCookies[instanceId] = new(cookie, messageText);
            }
        }

        private void UpdateProductNotifications(IProjectUniqueIdViolationsData uniqueIdViolationsData)
        {
            // Same three steps as the family pass: collect readable violations by instance id,
            // hide stale messages, then show messages for new ones.
            Dictionary<InstanceId, IProductUniqueIdViolationData> productViolations = [];

            foreach (var p in uniqueIdViolationsData.ProductUniqueIdViolations)
            {
                if (p.TryGetData(out var idViolationsData))
                {
                    productViolations[p.Id] = idViolationsData;
                }
            }

            foreach (var (instanceId, _) in _productViolationMessagesCookies.Where(c => !productViolations.ContainsKey(c.Key)))
            {
                _productViolationMessagesCookies.Remove(instanceId, out var message);
                message.Cookie.Dispose();
            }

            foreach (var (instanceId, idViolationData) in productViolations.Where(d => !_productViolationMessagesCookies.ContainsKey(d.Key)))
            {
                var messageText = CreateMessageText(idViolationData);
                var cookie = this.ShowNotification(messageText);
                _productViolationMessagesCookies[instanceId] = new(cookie, messageText);
            }
        }

        /// <summary>
        /// Joins the family names with ", " and inserts them with the shared id into the localized
        /// template. For example, names "A" and "B" become "A, B".
        /// </summary>
        private static string CreateMessageText(IFamilyUniqueIdViolationData idViolationData)
        {
            var familyNames = idViolationData.FamiliesWithSameId.Select(GetNameFromDescription);
            return Strings.NextFamiliesHaveTheSameId(idViolationData.Id, string.Join(", ", familyNames));
        }

        /// <summary>
        /// Product counterpart of the family text builder, using the same ", " separator and the
        /// product template.
        /// </summary>
        private static string CreateMessageText(IProductUniqueIdViolationData idViolationsData)
        { 
            var productNames = idViolationsData.ProductsWithSameId.Select(GetNameFromDescription);
            return Strings.NextProductsHaveTheSameId(idViolationsData.Id, string.Join(", ", productNames));
        }

        /// <summary>
        /// Every message is shown at error level and stamped with local time. The returned handle
        /// is what later disposal uses to remove the message.
        /// </summary>
        private IHideable ShowNotification(string text) => _notificationLog.ShowOngoingMessage(new(text, NotificationLevel.Error, DateTime.Now));

        /// <summary>
        /// Disposes every tracked message handle and then empties both maps inside the lock, so a
        /// concurrent handler cannot add to a map while it is being cleared.
        /// </summary>
        protected override void FreeManagedResources()
        {
            lock (_syncRoot)
            {
                foreach (var message in _productViolationMessagesCookies.Values.Select(message => message.Cookie))
                {
                    message.Dispose();
                }

                _productViolationMessagesCookies.Clear();

                foreach (var message in _familyViolationMessagesCookies.Values.Select(message => message.Cookie))
                {
                    message.Dispose();
                }

                _familyViolationMessagesCookies.Clear();
            }
        }

        /// <summary>
        /// Falls back to the model id's string form when the facade data can't be read, so every
        /// family still appears in the list.
        /// </summary>
        private static string GetNameFromDescription(FamilyIdentityDescription description)
        {
            if (description.FacadeData.TryGetData(out var facadeData))
            {
                return facadeData.Name;
            }

            return description.ModelId.ToString();
        }

        private static string GetNameFromDescription(ProductIdentityDescription description)
        {
            // The product name may be null, and it may also be present without readable data. Both
            // cases fall back to the model id.
            if (description.Name is not null && description.Name.TryGetData(out var nameData))
            {
                return nameData.Name;
            }

            return description.ModelId.ToString();
        }
    }
}
