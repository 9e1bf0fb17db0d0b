/*
 * Keeps one ConcurrentPropertyValueCache per instance and property field, and refreshes them when
 * the top-level data cache reports changes. GetOrCreatePropertyCache returns the existing cache
 * for an entry id and property id, or creates one from the given description. OnRaise gathers the
 * caches of every changed instance in a timer-batched pack and calls InvalidateValue on each on
 * the UI dispatcher, so their change events reach subscribers on that thread. Clear drops every
 * cache, and later requests create new ones.
 */
#region Usings

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Core;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.RepositoryCommands.Client;

#endregion

namespace Eldeza.ModelsRepository.PropertyPage
{
    [InstancePerRequest(typeof (IProjectLifetimeTag))]
    internal sealed class ConcurrentPropertyValueCacheRegistry :
        IConcurrentEventSubscriber<IDataCacheEntry<IFamilyDescriptionData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentPropertyValueCacheRegistry
    {
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IConcurrentUIDispatcherManager _uiDispatcherManager;

        /// <summary>
        /// Outer key is the cache entry id, inner key the property field id.
        /// </summary>
        private readonly ConcurrentDictionary<InstanceId, ConcurrentDictionary<DataValueFieldId, ConcurrentPropertyValueCache>>
            _cachedPropertyValues =
                new ConcurrentDictionary<InstanceId, ConcurrentDictionary<DataValueFieldId, ConcurrentPropertyValueCache>>();

        public ConcurrentPropertyValueCacheRegistry(
            IConcurrentRepositoryCommandsClient commandsClient,
            IConcurrentUIDispatcherManager uiDispatcherManager)
        {
            Guard.ThrowIf.Argument.IsNull(uiDispatcherManager);
            Guard.ThrowIf.Argument.IsNull(commandsClient);
            _commandsClient = commandsClient;
            _uiDispatcherManager = uiDispatcherManager;
        }

        public async Task OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack);
            var changedPropertiesList = new List<ConcurrentPropertyValueCache>();
            // Distinct means an instance reported several times in one pack is invalidated once;
            // instances that never had a cache created are skipped.
            foreach (var instanceId in pack.Select(message => message.EventArgs.InstanceId).Distinct())
            {
                if (_cachedPropertyValues.TryGetValue(instanceId, out var cachedPropertyValues))
                    changedPropertiesList.AddRange(cachedPropertyValues.Values);
            }

            // Caches are gathered off the UI thread, then invalidated together in a single
            // dispatcher call.
            await _uiDispatcherManager.InvokeAsync(
                () =>
                {
                    foreach (var changedProperty in changedPropertiesList)
                    {
                        changedProperty.InvalidateValue();
                    }

                    return Task.CompletedTask;
                }).ConfigureAwait(false);
        }

        public IConcurrentPropertyValueCache GetOrCreatePropertyCache(
            IDataCacheEntry<IFamilyDescriptionData> cacheEntry,
            IPropertyDescriptionData propertyDescriptionData)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescriptionData);
            Guard.ThrowIf.Argument.IsNull(cacheEntry);
            // For an existing key the passed description and entry are ignored, and the cached
            // object keeps its own state until invalidated. Under a race ConcurrentDictionary may
            // run a factory more than once, but only one stored value is returned to every caller.
            return _cachedPropertyValues
                .GetOrAdd(cacheEntry.Id, _ => new ConcurrentDictionary<DataValueFieldId, ConcurrentPropertyValueCache>())
                .GetOrAdd(
                    propertyDescriptionData.PropertyId,
                    _ => new ConcurrentPropertyValueCache(_commandsClient, cacheEntry, propertyDescriptionData));
        }
        
        /// <summary>
        /// Cache objects that callers still hold stay usable but are no longer reached by OnRaise.
        /// </summary>
        public void Clear() => _cachedPropertyValues.Clear();
    }
}
