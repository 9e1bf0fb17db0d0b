/*
 * Holds three in-memory tables behind one lock: instance values by field, fields marked
 * auto-unlockable, and sets of referenced objects keyed by instance and transient collection
 * field. Value and collection changes become event args and are added to the current working copy
 * as change descriptions. Each description carries the data type of the object that holds the
 * change. Adding an id that is already present, or removing one that is absent, describes nothing,
 * and auto-unlock marks are never described. GetReferenceIds returns a copy made under the lock,
 * so callers can enumerate it while other threads keep writing.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.CollaborationDataProvider.WorkingCopy;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.CollaborationDataProvider
{
    /// <summary>
    /// The transient model of the project's data provider: instance values and reference collections kept in memory
    /// only, for every connection; thread-safe. Each change is described to the working copy as an operation's is, so
    /// the transaction that makes it publishes it.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
    internal sealed class TransientModel : ITransientModel
    {
        /// <summary>
        /// Guards all three tables and the Describe calls; every public member holds it for its
        /// whole body.
        /// </summary>
        private readonly object _syncRoot = new();
        private readonly Dictionary<InstanceFieldId, object?> _instanceValues = new();
        /// <summary>
        /// Only grows: MakeAutoUnlockable adds fields, and nothing in this class removes them.
        /// </summary>
        private readonly HashSet<InstanceFieldId> _autoUnlockableFields = new();
        /// <summary>
        /// A key appears on the first add to that collection and is removed only by
        /// ClearReferenceCollectionField. A set emptied by single removals stays in place as an
        /// empty set.
        /// </summary>
        private readonly Dictionary<(InstanceId, TransientReferenceCollectionFieldId), HashSet<RepositoryObjectId>> _collections = new();
        private readonly IWorkingCopyController _workingCopyController;

        public TransientModel(IWorkingCopyController workingCopyController)
        {
            Guard.ThrowIf.Argument.IsNull(workingCopyController, nameof(workingCopyController));
            _workingCopyController = workingCopyController;
        }

        public bool TryGetCurrentContextInstanceValue<TValue>(InstanceFieldId fieldId, [MaybeNullWhen(false)] out TValue value)
        {
            lock (_syncRoot)
            {
                // A value stored under another type, or a stored null, counts as not found,
                // because is TValue is false for null.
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
                // Returns a copy, so the caller can use it after the lock is released. An unknown
                // key gives a new empty set.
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
                // A missing field leaves oldValue null, so the first set reports a change from
                // null. Setting the same value again still reports a change.
                _instanceValues.TryGetValue(fieldId, out var oldValue);
                _instanceValues[fieldId] = value;
                Describe(new InstancePropertyValueChangedEventArgs(fieldId, oldValue, value), fieldId.FamilyId.TopObjectId);
            }
        }

        public void ClearInstanceValue(InstanceFieldId fieldId)
        {
            lock (_syncRoot)
            {
                // Only a field that actually held a value reports a change, from that old value to
                // null.
                if (_instanceValues.Remove(fieldId, out var oldValue))
                {
                    Describe(new InstancePropertyValueChangedEventArgs(fieldId, oldValue, null), fieldId.FamilyId.TopObjectId);
                }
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

                // HashSet.Add returns false for a duplicate, so adding an id already present
                // describes nothing.
                if (ids.Add(referencedId))
                {
                    // The transient field id is cast to string and reported as a data reference
                    // collection field id of that name. The change is filed under the data type of
                    // the instance's data object.
                    Describe(new ReferenceCollectionFieldItemAddedEventArgs(instanceId, new DataReferenceCollectionFieldId((string)fieldId),
                        new InstanceId(referencedId)), instanceId.DataObjectId);
                }
            }
        }

        public bool RemoveReferenceIdFromCollectionField(InstanceId instanceId, TransientReferenceCollectionFieldId fieldId,
            RepositoryObjectId referencedId)
        {
            lock (_syncRoot)
            {
                // An unknown collection or an absent id returns false and describes nothing.
                if (!_collections.TryGetValue((instanceId, fieldId), out var ids) || !ids.Remove(referencedId))
                {
                    return false;
                }

                Describe(new ReferenceCollectionFieldItemRemovedEventArgs(instanceId, new DataReferenceCollectionFieldId((string)fieldId),
                    new InstanceId(referencedId)), instanceId.DataObjectId);
                return true;
            }
        }

        public void ClearReferenceCollectionField(InstanceId instanceId, TransientReferenceCollectionFieldId fieldId)
        {
            lock (_syncRoot)
            {
                // Removing the key drops the whole set at once, and one removal is described for
                // each id it held. For example, a set of three ids gives three removed events.
                if (_collections.Remove((instanceId, fieldId), out var ids))
                {
                    foreach (var referencedId in ids)
                    {
                        Describe(new ReferenceCollectionFieldItemRemovedEventArgs(instanceId, new DataReferenceCollectionFieldId((string)fieldId),
                            new InstanceId(referencedId)), instanceId.DataObjectId);
                    }
                }
            }
        }

        /// <summary>
        /// Reported under the type of the object that holds the change, as the operations report theirs.
        /// </summary>
        private void Describe(EventArgs change, RepositoryObjectId objectId)
        {
            var workingCopy = _workingCopyController.RepositoryWorkingCopy;
            // The holding object must exist in the working copy's current state, because its model
            // and object are looked up there to find the data type.
            var dataTypeId = workingCopy.RepositoryState.GetModel(objectId.ModelId).GetObject(objectId.Id).DataTypeId;
            // Runs while the caller holds the lock, so descriptions reach the working copy in the
            // same order the changes were made.
            workingCopy.AddChangeDescription(new ChangeDescription(change, dataTypeId));
        }
    }
}
