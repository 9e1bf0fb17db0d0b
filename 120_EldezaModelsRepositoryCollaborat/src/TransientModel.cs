using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.CollaborationDataProvider
{
    /// <summary>
    /// The transient model of the project's data provider: instance values and reference collections kept in memory
    /// only, for every connection; thread-safe.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
    internal sealed class TransientModel : ITransientModel
    {
        private readonly object _syncRoot = new();
        private readonly Dictionary<InstanceFieldId, object?> _instanceValues = new();
        private readonly HashSet<InstanceFieldId> _autoUnlockableFields = new();
        private readonly Dictionary<(InstanceId, TransientReferenceCollectionFieldId), HashSet<RepositoryObjectId>> _collections = new();

        public bool TryGetCurrentContextInstanceValue<TValue>(InstanceFieldId fieldId, [MaybeNullWhen(false)] out TValue value)
        {
            lock (_syncRoot)
            {
                var found = _instanceValues.TryGetValue(fieldId, out var stored) && stored is TValue;
                value = found ? (TValue)stored! : default;
                return found;
            }
        }

        public bool IsAutoUnlockable(InstanceFieldId fieldId)
        {
            lock (_syncRoot)
            {
                return _autoUnlockableFields.Contains(fieldId);
            }
        }

        public ReadOnlySet<RepositoryObjectId> GetReferenceIds(InstanceId instanceId, TransientReferenceCollectionFieldId fieldId)
        {
            lock (_syncRoot)
            {
                return _collections.TryGetValue((instanceId, fieldId), out var ids) ? ids.ToHashSet() : new HashSet<RepositoryObjectId>();
            }
        }

        public bool ContainsInReferencesIds(InstanceId instanceId, TransientReferenceCollectionFieldId fieldId, RepositoryObjectId itemId)
        {
            lock (_syncRoot)
            {
                return _collections.TryGetValue((instanceId, fieldId), out var ids) && ids.Contains(itemId);
            }
        }

        public int GetReferencesCount(InstanceId instanceId, TransientReferenceCollectionFieldId fieldId)
        {
            lock (_syncRoot)
            {
                return _collections.TryGetValue((instanceId, fieldId), out var ids) ? ids.Count : 0;
            }
        }

        public void SetInstanceValue<TValue>(InstanceFieldId fieldId, TValue value)
        {
            lock (_syncRoot)
            {
                _instanceValues[fieldId] = value;
            }
        }

        public void ClearInstanceValue(InstanceFieldId fieldId)
        {
            lock (_syncRoot)
            {
                _instanceValues.Remove(fieldId);
            }
        }

        public void MakeAutoUnlockable(InstanceFieldId fieldId)
        {
            lock (_syncRoot)
            {
                _autoUnlockableFields.Add(fieldId);
            }
        }

        public void AddReferenceIdToCollectionField(InstanceId instanceId, TransientReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId)
        {
            lock (_syncRoot)
            {
                if (!_collections.TryGetValue((instanceId, fieldId), out var ids))
                {
                    _collections.Add((instanceId, fieldId), ids = new HashSet<RepositoryObjectId>());
                }

                ids.Add(referencedId);
            }
        }

        public bool RemoveReferenceIdFromCollectionField(InstanceId instanceId, TransientReferenceCollectionFieldId fieldId,
            RepositoryObjectId referencedId)
        {
            lock (_syncRoot)
            {
                return _collections.TryGetValue((instanceId, fieldId), out var ids) && ids.Remove(referencedId);
            }
        }

        public void ClearReferenceCollectionField(InstanceId instanceId, TransientReferenceCollectionFieldId fieldId)
        {
            lock (_syncRoot)
            {
                _collections.Remove((instanceId, fieldId));
            }
        }
    }
}
