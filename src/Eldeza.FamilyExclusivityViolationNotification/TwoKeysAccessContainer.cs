/*
 * Keeps notifications indexed two ways, by component InstanceId and by FamilyFacadeId, in two
 * nested dictionaries that Add and Remove update together. Each pair is stored once in each index
 * under the same notification. An inner dictionary is dropped when its last entry goes, so a
 * successful TryGet always yields at least one notification.
 */
using Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Extensions;

namespace Eldeza.FamilyExclusivityViolationNotification
{
    internal sealed class TwoKeysAccessContainer
    {
        /// <summary>
        /// Component to facade to notification; Values reads from this side, the facade index is
        /// its mirror.
        /// </summary>
        private readonly Dictionary<InstanceId, Dictionary<FamilyFacadeId, ExclusivityViolationNotification>> _notificationsByComponentId = new();
        private readonly Dictionary<FamilyFacadeId, Dictionary<InstanceId, ExclusivityViolationNotification>> _notificationsByFacadeId = new();

        public IEnumerable<ExclusivityViolationNotification> Values => 
            _notificationsByComponentId.SelectMany(v => v.Value.Select(e => e.Value));

        public IEnumerable<ComponentIdFacadeIdCombination> Keys
        {
            get
            {
                // Each pair is yielded once, read from the facade index, which Add and Remove keep
                // matching the component index.
                foreach (var (facadeId, notificationByComponentId) in _notificationsByFacadeId)
                    foreach (var componentId in notificationByComponentId.Keys)
                        yield return new ComponentIdFacadeIdCombination(componentId, facadeId);
            }
        }

        public bool ContainsKey(InstanceId componentId, FamilyFacadeId facadeId)
        {
            Guard.ThrowIf.Argument.IsNull(facadeId);
            return _notificationsByComponentId.TryGetValue(componentId, out var notifications) && notifications.ContainsKey(facadeId);
        }

        public void Add(InstanceId componentId, FamilyFacadeId facadeId, ExclusivityViolationNotification notification)
        {
            Guard.ThrowIf.Argument.IsNull(facadeId);
            Guard.ThrowIf.Argument.IsNull(notification);

            // Indexer assignment replaces any notification already stored for the same pair in
            // both indexes, so a duplicate Add overwrites rather than throws.
            _notificationsByComponentId
                .GetOrAdd(componentId, () => new Dictionary<FamilyFacadeId, ExclusivityViolationNotification>())
                [facadeId] = notification;

            _notificationsByFacadeId
                .GetOrAdd(facadeId, () => new Dictionary<InstanceId, ExclusivityViolationNotification>())
                [componentId] = notification;
        }

        public ExclusivityViolationNotification Remove(InstanceId componentId, FamilyFacadeId facadeId)
        {
            Guard.ThrowIf.Argument.IsNull(facadeId);

            // Both outer lookups use the indexer and run before any change, so an unknown
            // componentId or facadeId throws KeyNotFoundException with both indexes untouched.
            var notificationsByFacadeId = _notificationsByComponentId[componentId];
            var notificationsByComponentId = _notificationsByFacadeId[facadeId];

            notificationsByFacadeId.Remove(facadeId);

            // Example: after Add(c1,f1,n) and Add(c1,f2,m), Remove(c1,f1) leaves c1 holding f2
            // here. The inner map of f1 empties and is dropped below, and n is returned.
            if (notificationsByFacadeId.IsEmpty())
            {
                _notificationsByComponentId.Remove(componentId);
            }

            var result = notificationsByComponentId.RemoveAndGet(componentId);

            if (notificationsByComponentId.IsEmpty())
            {
                _notificationsByFacadeId.Remove(facadeId);
            }

            return result;
        }

        public bool TryGetByComponentId(InstanceId componentId, out ReadOnlyDictionary<FamilyFacadeId, ExclusivityViolationNotification> result)
        {
            if (_notificationsByComponentId.TryGetValue(componentId, out var notifications))
            {
                result = notifications;
                return true;
            }
            result = default;
            return false;
        }

        public bool TryGetByFacadeId(FamilyFacadeId facadeId, out ReadOnlyDictionary<InstanceId, ExclusivityViolationNotification> result)
        {
            Guard.ThrowIf.Argument.IsNull(facadeId);
            if (_notificationsByFacadeId.TryGetValue(facadeId, out var notifications))
            {
                result = notifications;
                return true;
            }
            result = default;
            return false;
        }

        public void Clear()
        {
            _notificationsByComponentId.Clear();
            _notificationsByFacadeId.Clear();
        }
    }
}
