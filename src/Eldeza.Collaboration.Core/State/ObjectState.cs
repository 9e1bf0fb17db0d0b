/*
 * Holds the in-memory state of one repository object whose layout comes from a data descriptor.
 * That state covers typed value fields, single forward references, reference collections, keyed
 * reference dictionaries, per-instance override values with an opened mark, and the backward
 * references other objects hold to this one. The constructor creates a slot for every value,
 * reference, collection and dictionary field the descriptor lists, so later use of an unlisted
 * field throws instead of adding it. Every explicitly implemented IObjectStateInternal member
 * changes state and returns a StateChangeRevert closure that restores the prior content, or null
 * where a Try method changed nothing. Each reference collection may also carry a key-to-id lookup
 * cache, which every change to that collection empties.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CodeConventions.Attributes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Guard = Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Core.State
{
    /// <summary>
    /// Reference implementation class, that implements <see cref="IObjectState"/>.
    /// Presents object's data as dictionary, where Key is a property name, and Value is data value.
    /// </summary>  
    public sealed class ObjectState : IObjectStateInternal
    {
        /// <summary>
        /// Source of the field lists read once in the constructor, and of the DataTypeId used in
        /// error messages and exposed by the DataTypeId property.
        /// </summary>
        private readonly IDataDescriptor _dataDescriptor;
        /// <summary>
        /// Kept after construction because SetOverridableValue creates new override holders from
        /// it.
        /// </summary>
        private readonly IFieldFactory _fieldFactory;
        /// <summary>
        /// One typed holder per descriptor value field, filled in the constructor; the key set
        /// never changes afterwards, so SetValue and GetValue only change the contents of existing
        /// holders.
        /// </summary>
        private readonly Dictionary<DataValueFieldId, IDataField> _fields;

        /// <summary>
        /// One dictionary per reference-dictionary field, built from the descriptor's key type;
        /// GetReferenceDictionary later casts it to Dictionary&lt;TKey, RepositoryObjectId&gt;, so
        /// a call site's TKey must match the key type used at construction or the cast throws
        /// InvalidCastException.
        /// </summary>
        private readonly Dictionary<DataReferenceDictionaryFieldId, IDictionary> _dictionaryReferences;
        /// <summary>
        /// Ids this object points to through each reference collection field; each set is created
        /// empty in the constructor and is then changed in place, and revert closures capture that
        /// same set instance.
        /// </summary>
        private readonly Dictionary<DataReferenceCollectionFieldId, HashSet<RepositoryObjectId>> _forwardCollectionReferences;
        /// <summary>
        /// Optional per-collection lookup from a caller key to an id, created lazily by
        /// PutReferenceIdToCache; caches are cleared rather than removed when their collection
        /// changes, so each keeps the key type chosen by its first put.
        /// </summary>
        private readonly ConcurrentDictionary<DataReferenceCollectionFieldId, IDictionary> _collectionCaches;
        /// <summary>
        /// Current target of every ownership and plain reference field, both kinds in one map; a
        /// null value means the field is unset, and the capacity is the sum of both descriptor
        /// counts.
        /// </summary>
        private readonly Dictionary<DataReferenceFieldId, RepositoryObjectId> _forwardReferences;


        /// <summary>
        /// Ids of objects whose single reference field points at this object, grouped by that
        /// field; a set is created on the first add and stays even when it becomes empty.
        /// </summary>
        private readonly Dictionary<DataReferenceFieldId, HashSet<RepositoryObjectId>> _backwardReferences = new Dictionary<DataReferenceFieldId, HashSet<RepositoryObjectId>>();
        /// <summary>
        /// Same grouping for collection fields; here adding an id that is already present throws
        /// instead of being absorbed.
        /// </summary>
        private readonly Dictionary<DataReferenceCollectionFieldId, HashSet<RepositoryObjectId>> _backwardCollectionReferences = new Dictionary<DataReferenceCollectionFieldId, HashSet<RepositoryObjectId>>();

        /// <summary>
        /// Override values keyed through a custom comparer, so two InstanceFieldIds are the same
        /// key exactly when that comparer says so, not by the type's own equality.
        /// </summary>
        private readonly Dictionary<InstanceFieldId, IDataField> _instanceFields = new Dictionary<InstanceFieldId, IDataField>(new InstanceFieldIdWithoutTopObjectComparer());
        /// <summary>
        /// Override fields marked opened, using the same comparer as the override map so both agree
        /// on key identity; a field can be marked opened without having an override value.
        /// </summary>
        private readonly HashSet<InstanceFieldId> _openedFields = new HashSet<InstanceFieldId>(new InstanceFieldIdWithoutTopObjectComparer());

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectState"/> class.
        /// In this constructor all appropriative Dictionaries are initialized and predefined properties are created.
        /// </summary>
        /// <argument name="id">The id of this State.</argument>
        /// <argument name="dataDescriptor">Data variables description.</argument>
        public ObjectState(RepositoryObjectId id, IDataDescriptor dataDescriptor, IFieldFactory fieldFactory)
        {
            // All three arguments are required; the descriptor and factory are both read
            // immediately below.
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            Guard.ThrowIf.Argument.IsNull(fieldFactory, nameof(fieldFactory));
            Guard.ThrowIf.Argument.IsNull(dataDescriptor, nameof(dataDescriptor));

            Id = id;
            _dataDescriptor = dataDescriptor;
            _fieldFactory = fieldFactory;
            // Capacities come from the descriptor counts so the maps need not grow while being
            // filled; an id listed twice in any descriptor list makes Add throw ArgumentException
            // and construction fails.
            _fields = new Dictionary<DataValueFieldId, IDataField>(dataDescriptor.ValueFields.Count);
            _forwardCollectionReferences = new Dictionary<DataReferenceCollectionFieldId, HashSet<RepositoryObjectId>>(dataDescriptor.ReferenceCollectionFields.Count);
            _collectionCaches = new ConcurrentDictionary<DataReferenceCollectionFieldId, IDictionary>();
            _forwardReferences = new Dictionary<DataReferenceFieldId, RepositoryObjectId>(dataDescriptor.OwnershipFields.Count + dataDescriptor.ReferenceFields.Count);
            _dictionaryReferences = new Dictionary<DataReferenceDictionaryFieldId, IDictionary>(dataDescriptor.ReferenceDictionaryFields.Count);

            // Ownership and reference fields share one map and both start as null, meaning unset;
            // an id present in both lists would make the second Add throw.
            foreach (IDataReferenceFieldDescriptor descriptor in dataDescriptor.OwnershipFields)
            {
                _forwardReferences.Add(descriptor.FieldId, null);
            }

            foreach (IDataReferenceFieldDescriptor descriptor in dataDescriptor.ReferenceFields)
            {
                _forwardReferences.Add(descriptor.FieldId, null);
            }

            // Sets are created up front, so GetForwardCollectionReferences can treat a missing key
            // as an unknown field rather than as an empty collection.
            foreach (IDataReferenceCollectionFieldDescriptor descriptor in dataDescriptor.ReferenceCollectionFields)
            {
                _forwardCollectionReferences.Add(descriptor.FieldId, new HashSet<RepositoryObjectId>());
            }

            foreach (IDataReferenceDictionaryFieldDescriptor descriptor in dataDescriptor.ReferenceDictionaryFields)
            {
                // The factory picks the concrete dictionary from the key type; every typed
                // accessor below depends on it being Dictionary<TKey, RepositoryObjectId> for that
                // key type.
                IDictionary dictionary = _fieldFactory.CreateReferenceDictionary(descriptor.KeyType);
                _dictionaryReferences.Add(descriptor.FieldId, dictionary);
            }

            foreach (IDataValueFieldDescriptor descriptor in dataDescriptor.ValueFields)
            {
                // GetDataField later casts each of these holders to IDataField<T>, so the T used
                // by callers must match the field type given to the factory here.
                _fields.Add(descriptor.FieldId, _fieldFactory.CreateField(descriptor.FieldType));
            }
        }

        public RepositoryObjectId Id { get; }

        public DataTypeId DataTypeId => _dataDescriptor.DataTypeId;

        /// <summary>
        /// Stores an override for one instance field and returns the previous value untyped. It
        /// handles three cases: no override yet, an override whose holder already has type T, or an
        /// override of another type. Example: an int override replaced by a string takes the third
        /// path, which swaps in a new holder, and its revert puts the old int holder back.
        /// </summary>
        [return: CheckResultIsUnused]
        StateChangeRevert IObjectStateInternal.SetOverridableValue<T>(InstanceFieldId fieldId, T value, out object oldValue)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            // First override for this id: a new holder is added and oldValue is null, and the
            // revert removes the key again so the id has no override.
            if (!_instanceFields.TryGetValue(fieldId, out var oldField))
            {
                var field = _fieldFactory.CreateField(value);
                _instanceFields.Add(fieldId, field);

                oldValue = null;

                return new StateChangeRevert(() => { _instanceFields.Remove(fieldId); });
            }

            // oldValue is read before any change, so it reflects the stored value whatever its
            // type.
            oldValue = oldField.GetValue();
            // Same T: the existing holder is updated in place, so anything already holding it sees
            // the new value, and the revert writes the captured typed value back into it.
            if (oldField is IDataField<T> typedDataField)
            {
                var oldValueLocal = typedDataField.GetTypedValue();
                typedDataField.SetValue(value);

                return new StateChangeRevert(() => { typedDataField.SetValue(oldValueLocal); });
            }
            else
            {
                // Different T: a fresh holder replaces the old one, and the old holder object
                // itself is kept for the revert, so both its value and its type come back.
                var field = _fieldFactory.CreateField(value);
                _instanceFields[fieldId] = field;

                return new StateChangeRevert(() => { _instanceFields[fieldId] = oldField; });
            }
        }
        
        /// <summary>
        /// Sets or clears the opened mark. Asking for the state the mark already has, such as
        /// opening an already opened field, returns null; only a real change yields a revert, which
        /// applies the opposite set operation.
        /// </summary>
        [return: CheckResultIsUnused]
        StateChangeRevert IObjectStateInternal.TrySetOverridableFieldOpened(InstanceFieldId fieldId, bool isOpened)
        {
            if (isOpened)
            {
                if (_openedFields.Add(fieldId))
                {
                    return new StateChangeRevert(() => _openedFields.Remove(fieldId));
                }
                return null;
            }

            if (_openedFields.Remove(fieldId))
            {
                return new StateChangeRevert(() => _openedFields.Add(fieldId));
            }
            return null;
        }

        /// <summary>
        /// Replaces a descriptor value field's content and reports the previous value. Null values
        /// are rejected, and an unknown field makes GetDataField throw ArgumentException before
        /// anything changes.
        /// </summary>
        [return: CheckResultIsUnused]
        StateChangeRevert IObjectStateInternal.SetValue<T>(DataValueFieldId fieldName, T value, out T oldValue)
        {
            Guard.ThrowIf.Argument.IsNull(fieldName, nameof(fieldName));
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            IDataField<T> dataField = GetDataField<T>(fieldName);
            oldValue = dataField.GetTypedValue();

            dataField.SetValue(value);

            // An out parameter cannot be captured by a lambda, so it is copied to a local; the
            // revert writes that value back into the same holder.
            var oldValueLocal = oldValue;

            return new StateChangeRevert(() => { dataField.SetValue(oldValueLocal); });
        }

        /// <summary>
        /// Gets information to recommit all instance values.
        /// </summary>
        /// <returns>Instance values</returns>
        [CheckResultIsUnused]
        public ReadOnlyDictionary<InstanceFieldId, IDataField> GetInstanceValues()
        {
            // Hands out override holders rather than their values, keyed under the same custom
            // comparer as the map.
            return _instanceFields;
        }
        
        /// <summary>
        /// Gets information to recommit all opened values.
        /// </summary>
        /// <returns>Opened fields</returns>
        [CheckResultIsUnused]
        public ReadOnlySet<InstanceFieldId> GetOpenedFields()
        {
            return _openedFields;
        }
        
        [CheckResultIsUnused]
        public bool TryGetOverrideValue<T>(InstanceFieldId fieldId, [MaybeNullWhen(false)] out T value)
        {
            // A missing override yields default(T) and false; an opened mark with no stored value
            // still counts as missing.
            if (!_instanceFields.TryGetValue(fieldId, out var field))
            {
                value = default;
                return false;
            }

            // An override stored with a derived type reads back as any type it derives from.
            value = ((IReadableDataField<T>) field).GetTypedValue();
            return true;
        }

        [CheckResultIsUnused]
        public bool IsOverrideFieldOpened(InstanceFieldId fieldId)
        {
            // Answers only from the opened set, whether or not an override value is stored.
            return _openedFields.Contains(fieldId);
        }

        /// <summary>
        /// Gets data value (custom property) from State's inner dictionary.
        /// </summary>
        /// <typeparam name="T">Value type</typeparam>
        /// <argument name="fieldName">Key</argument>
        /// <returns>Property Value</returns>
        [CheckResultIsUnused]
        public T GetValue<T>(DataValueFieldId fieldName)
        {
            Guard.ThrowIf.Argument.IsNull(fieldName, nameof(fieldName));

            // An unknown field throws ArgumentException in GetDataField, and a T that does not
            // match the field's holder makes the cast there throw InvalidCastException.
            return GetDataField<T>(fieldName).GetTypedValue();
        }

        [return: CheckResultIsUnused]
        public RepositoryObjectId GetReferenceId(DataReferenceFieldId fieldId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            // Uses the indexer, so an id that is neither an ownership nor a reference field throws
            // KeyNotFoundException; a known but unset field returns null.
            return _forwardReferences[fieldId];
        }

        [return: CheckResultIsUnused]
        StateChangeRevert IObjectStateInternal.RemoveBackwardReferenceId(DataReferenceFieldId fieldId, RepositoryObjectId referenceId)
        {
            Guard.ThrowIf.Argument.IsNull(referenceId, nameof(referenceId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            // A field that never received a backward reference has no set at all and is reported
            // as an absent reference; an existing set lacking the id fails the same way in the
            // shared helper.
            if (!_backwardReferences.TryGetValue(fieldId, out HashSet<RepositoryObjectId> ids))
            {
                throw new InvalidOperationException($"Can't delete absent reference {referenceId} in instance {Id}");
            }

            return RemoveBackwardReferenceId(ids, referenceId);
        }

        [return: CheckResultIsUnused]
        StateChangeRevert IObjectStateInternal.SetReferenceIdToDictionary<TKey>(DataReferenceDictionaryFieldId fieldId, TKey key, RepositoryObjectId referencedId, out RepositoryObjectId oldReferencedId)
        {
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            Dictionary<TKey, RepositoryObjectId> dictionary = GetReferenceDictionary<TKey>(fieldId);

            // New key: it is added and oldReferencedId is null, and the revert removes the key
            // again.
            if (!dictionary.TryGetValue(key, out oldReferencedId))
            {
                dictionary.Add(key, referencedId);
                oldReferencedId = null;

                return new StateChangeRevert(() => dictionary.Remove(key));
            }

            // Existing key: the id is overwritten and the old id copied to a local for the revert.
            // Example: key 3 mapped to A and then set to B reports A, and the revert maps 3 back
            // to A.
            dictionary[key] = referencedId;
            var localOldId = oldReferencedId;
            return new StateChangeRevert(() => dictionary[key] = localOldId);
        }

        [return: CheckResultIsUnused]
        StateChangeRevert IObjectStateInternal.TryRemoveReferenceIdFromDictionary<TKey>(DataReferenceDictionaryFieldId fieldId, TKey key, out RepositoryObjectId oldReferencedId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            Dictionary<TKey, RepositoryObjectId> dictionary = GetReferenceDictionary<TKey>(fieldId);

            // A missing key reports RepositoryObjectId.Empty, whereas the set path reports null
            // for a missing key, and returns no revert because nothing changed.
            if (!dictionary.TryGetValue(key, out RepositoryObjectId localOldId))
            {
                oldReferencedId = RepositoryObjectId.Empty;

                return null;
            }

            dictionary.Remove(key);
            oldReferencedId = localOldId;

            // The revert re-adds the removed pair with Add, which throws if the key was set again
            // since, so later changes to the same key must be reverted first.
            return new StateChangeRevert(() => dictionary.Add(key, localOldId));
        }

        [return: CheckResultIsUnused]
        StateChangeRevert IObjectStateInternal.RemoveBackwardReferenceId(DataReferenceCollectionFieldId fieldId, RepositoryObjectId referenceId)
        {
            Guard.ThrowIf.Argument.IsNull(referenceId, nameof(referenceId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            // Same failure rule as the single-reference overload, applied to collection backward
            // references.
            if (!_backwardCollectionReferences.TryGetValue(fieldId, out HashSet<RepositoryObjectId> ids))
            {
                throw new InvalidOperationException($"Can't delete absent reference {referenceId} in instance {Id}");
            }

            return RemoveBackwardReferenceId(ids, referenceId);
        }

        [return: CheckResultIsUnused]
        private StateChangeRevert RemoveBackwardReferenceId(HashSet<RepositoryObjectId> objectIds, RepositoryObjectId referenceId)
        {
            // Removing an id that is not present throws instead of returning null; the revert adds
            // the id back into the same set object.
            if (!objectIds.Remove(referenceId))
            {
                throw new InvalidOperationException($"Can't delete absent reference {referenceId} in instance {Id}");
            }

            return new StateChangeRevert(() => objectIds.Add(referenceId));
        }
        [return: CheckResultIsUnused]
        StateChangeRevert IObjectStateInternal.TryClearOverridableValue(InstanceFieldId fieldId, out object oldValue)
        {
            // No override: oldValue is null and no revert is returned; the opened mark is not
            // touched on either path.
            if (!_instanceFields.TryGetValue(fieldId, out IDataField dataField))
            {
                oldValue = null;
                return null;
            }

            // The removed holder object is kept, so the revert restores it with value and type
            // intact; reading its value after removal is unaffected because the holder itself does
            // not change.
            _instanceFields.Remove(fieldId);
            oldValue = dataField.GetValue();

            return new StateChangeRevert(() => _instanceFields.Add(fieldId, dataField));
        }

        [return: CheckResultIsUnused]
        StateChangeRevert IObjectStateInternal.TryRemoveReferenceIdFromCollection(DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId)
        {
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            // Unknown collection fields throw ArgumentException; an id not in the set returns null
            // and leaves the cache as it is.
            HashSet<RepositoryObjectId> references = GetForwardCollectionReferences(fieldId);

            if (!references.Remove(referencedId))
            {
                return null;
            }

            // Cached key-to-id entries may refer to the removed id, so this collection's whole
            // cache is emptied; the revert empties it again because entries may have been cached
            // in between.
            ClearCacheForCollection(fieldId);

            return new StateChangeRevert(() =>
            {
                references.Add(referencedId);
                ClearCacheForCollection(fieldId);
            });
        }

        [return: CheckResultIsUnused]
        StateChangeRevert IObjectStateInternal.AddBackwardReferenceId(DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId)
        {
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            // A field's set is created on its first backward reference and kept afterwards.
            if (!_backwardCollectionReferences.TryGetValue(fieldId, out HashSet<RepositoryObjectId> set))
            {
                set = new HashSet<RepositoryObjectId>();
                _backwardCollectionReferences.Add(fieldId, set);
            }

            // A second add of the same id through a collection field is an error, unlike the
            // single-reference overload below.
            if (!set.Add(referencedId))
            {
                throw new InvalidOperationException($"Can't add reference {referencedId} from field {fieldId} in object {Id}, reference already exists");
            }

            return new StateChangeRevert(() => set.Remove(referencedId));
        }

        [return: CheckResultIsUnused]
        StateChangeRevert IObjectStateInternal.AddBackwardReferenceId(DataReferenceFieldId fieldId, RepositoryObjectId referencedId)
        {
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            // Creates the field's set lazily, as the collection overload does.
            if (!_backwardReferences.TryGetValue(fieldId, out HashSet<RepositoryObjectId> list))
            {
                list = new HashSet<RepositoryObjectId>();
                _backwardReferences.Add(fieldId, list);
            }

            // For single-reference fields a duplicate add is absorbed by the set and no exception
            // is raised; its revert leaves the id in place.
            if (!list.Add(referencedId))
            {
                return new StateChangeRevert(() => { });
            }

            // Only a call that actually added the id gets a revert that removes it.
            return new StateChangeRevert(() => list.Remove(referencedId));
        }

        [CheckResultIsUnused]
        public ReadOnlySet<RepositoryObjectId> GetBackwardReferences(DataReferenceCollectionFieldId fieldId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            // A field with no recorded backward references returns the shared empty constant set,
            // without creating an entry.
            if (!_backwardCollectionReferences.TryGetValue(fieldId, out HashSet<RepositoryObjectId> list))
            {
                return ConstantSet<RepositoryObjectId>.Empty;
            }

            return list;
        }

        [CheckResultIsUnused]
        public ReadOnlySet<RepositoryObjectId> GetBackwardReferences(DataReferenceFieldId fieldId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            // Same lookup as the collection overload, for single reference fields.
            if (!_backwardReferences.TryGetValue(fieldId, out HashSet<RepositoryObjectId> list))
            {
                return ConstantSet<RepositoryObjectId>.Empty;
            }

            return list;
        }

        [CheckResultIsUnused]
        public ReadOnlyDictionary<TKey, RepositoryObjectId> GetDictionaryReferences<TKey>(DataReferenceDictionaryFieldId field)
        {
            Guard.ThrowIf.Argument.IsNull(field, nameof(field));

            // TKey must match the key type the field was created with, otherwise the cast in
            // GetReferenceDictionary throws.
            return GetReferenceDictionary<TKey>(field);
        }

        /// <summary>
        /// Gets all dictionary values.
        /// Please note that performance of this method depends on container size.
        /// </summary>
        /// <argument name="field">Dictionary identifier</argument>
        /// <returns>All dictionary values</returns>
        [CheckResultIsUnused]
        public IEnumerable<RepositoryObjectId> GetDictionaryReferenceValues(DataReferenceDictionaryFieldId field)
        {
            Guard.ThrowIf.Argument.IsNull(field, nameof(field));

            // Looks up the untyped dictionary directly, so callers need not know the key type.
            if (!_dictionaryReferences.TryGetValue(field, out IDictionary dictionary))
            {
                throw new ArgumentException($"Unknown field {field} in {_dataDescriptor.DataTypeId}");
            }

            // The values collection is cast to a sequence of ids, matching the value type that
            // GetReferenceDictionary assumes for every dictionary field.
            return (IEnumerable<RepositoryObjectId>) dictionary.Values;
        }

        [CheckResultIsUnused]
        public bool TryGetDictionaryReference<TKey>(DataReferenceDictionaryFieldId field, TKey key, out RepositoryObjectId value)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            Guard.ThrowIf.Argument.IsNull(field, nameof(field));

            bool result = GetReferenceDictionary<TKey>(field).TryGetValue(key, out RepositoryObjectId localValue);
            // On a miss localValue is null, so value becomes RepositoryObjectId.Empty while the
            // method returns false.
            value = localValue ?? RepositoryObjectId.Empty;

            return result;
        }


        /// <summary>
        /// Gets number of dictionary properties.
        /// </summary>
        /// <argument name="field">Dictionary identifier</argument>
        /// <returns>Items count</returns>
        [CheckResultIsUnused]
        public int GetReferenceDictionaryIdsCount(DataReferenceDictionaryFieldId field)
        {
            Guard.ThrowIf.Argument.IsNull(field, nameof(field));

            if (!_dictionaryReferences.TryGetValue(field, out IDictionary dictionary))
            {
                throw new ArgumentException($"Unknown field {field} in {_dataDescriptor.DataTypeId}");
            }

            // Counts through the untyped interface, so no key type is needed.
            return dictionary.Count;
        }

        [CheckResultIsUnused]
        public bool TryGetReferenceIdFromCache<TKey>(DataReferenceCollectionFieldId ownerField, TKey key, out RepositoryObjectId result)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            Guard.ThrowIf.Argument.IsNull(ownerField, nameof(ownerField));

            // A cache exists only after PutReferenceIdToCache; with none, the result is null and
            // false. A cache built with another key type throws rather than missing, so all
            // callers of one collection must share a TKey.
            if (_collectionCaches.TryGetValue(ownerField, out IDictionary cache))
            {
                if (!(cache is ConcurrentDictionary<TKey, RepositoryObjectId> concurrentDictionary))
                {
                    throw new InvalidOperationException("Different cache types for one collection are not supported");
                }


                return concurrentDictionary.TryGetValue(key, out result);
            }

            result = null;
            return false;
        }
        
        /// <summary>
        /// Records a key-to-id lookup for a reference collection. GetOrAdd fixes the cache's key
        /// type on the first put, and later puts with another TKey throw. The value is stored as
        /// given and lasts only until the next add or remove on that collection clears the cache.
        /// </summary>
        public void PutReferenceIdToCache<TKey>(
            DataReferenceCollectionFieldId ownerField, TKey key, RepositoryObjectId value)
        {
            Guard.ThrowIf.Argument.IsNull(key, nameof(key));
            Guard.ThrowIf.Argument.IsNull(ownerField, nameof(ownerField));

            if (!(_collectionCaches.GetOrAdd(ownerField, _ => new ConcurrentDictionary<TKey, RepositoryObjectId>()) is ConcurrentDictionary<TKey, RepositoryObjectId> cache))
            {
                throw new InvalidOperationException("Different cache types for one collection are not supported");
            }

            // The indexer overwrites an existing entry for the key instead of failing.
            cache[key] = value;
        }

        [return: CheckResultIsUnused]
        StateChangeRevert IObjectStateInternal.SetForwardReference(DataReferenceFieldId fieldId, RepositoryObjectId toRepositoryObjectId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            // Only fields created in the constructor can be set; unlike GetReferenceId, an unknown
            // field is reported as ArgumentException.
            if (!_forwardReferences.ContainsKey(fieldId))
            {
                throw new ArgumentException($"Unknown reference field {fieldId} in {_dataDescriptor.DataTypeId}");
            }

            var oldValue = _forwardReferences[fieldId];

            // A null target clears the reference; this method changes only this object's forward
            // map and leaves every backward reference set untouched.
            _forwardReferences[fieldId] = toRepositoryObjectId;
            return new StateChangeRevert(() => _forwardReferences[fieldId] = oldValue);
        }

        [return: CheckResultIsUnused]
        StateChangeRevert IObjectStateInternal.TryAddReferenceIdToCollection(DataReferenceCollectionFieldId fieldId, RepositoryObjectId referencedId)
        {
            Guard.ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            HashSet<RepositoryObjectId> referenceSet = GetForwardCollectionReferences(fieldId);

            // Adding an id already present returns null and keeps the cache; a real add clears the
            // cache, and its revert clears it again.
            if (!referenceSet.Add(referencedId))
            {
                return null;
            }

            ClearCacheForCollection(fieldId);
            return new StateChangeRevert(() =>
            {
                referenceSet.Remove(referencedId);
                ClearCacheForCollection(fieldId);
            });
        }

        /// <summary>
        /// Gets a collection of contained objects, owned by object, marked as Ownership.
        /// </summary>
        /// <argument name="fieldId">Id of collection field holder.</argument>
        /// <returns>Owned contained object IDs.</returns>
        [CheckResultIsUnused]
        public ReadOnlySet<RepositoryObjectId> GetReferenceIds(DataReferenceCollectionFieldId fieldId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            // Unknown fields throw ArgumentException from the lookup helper.
            return GetForwardCollectionReferences(fieldId);
        }

        [CheckResultIsUnused]
        public int GetReferencesCount(DataReferenceCollectionFieldId ownerField)
        {
            Guard.ThrowIf.Argument.IsNull(ownerField, nameof(ownerField));

            return GetForwardCollectionReferences(ownerField).Count;
        }

        [CheckResultIsUnused]
        public bool ContainsInReferencesIds(DataReferenceCollectionFieldId ownerField, RepositoryObjectId itemObjectId)
        {
            Guard.ThrowIf.Argument.IsNull(itemObjectId, nameof(itemObjectId));
            Guard.ThrowIf.Argument.IsNull(ownerField, nameof(ownerField));

            // Hash-set membership, so the test does not scan the collection.
            return GetForwardCollectionReferences(ownerField).Contains(itemObjectId);
        }

        private HashSet<RepositoryObjectId> GetForwardCollectionReferences(DataReferenceCollectionFieldId fieldId)
        {
            // Every descriptor collection field received a set in the constructor, so a miss here
            // means the field is outside the descriptor.
            if (!_forwardCollectionReferences.TryGetValue(fieldId, out HashSet<RepositoryObjectId> ids))
            {
                throw new ArgumentException($"Unknown collection field {fieldId} in {_dataDescriptor.DataTypeId}");
            }

            return ids;
        }

        private IDataField<T> GetDataField<T>(DataValueFieldId fieldName)
        {
            if (!_fields.TryGetValue(fieldName, out IDataField field))
            {
                throw new ArgumentException($"Unknown field {fieldName} in {_dataDescriptor.DataTypeId}");
            }

            // A direct cast rather than a type test: a mismatched T throws InvalidCastException
            // instead of yielding null.
            return (IDataField<T>) field;
        }

        private Dictionary<TKey, RepositoryObjectId> GetReferenceDictionary<TKey>(DataReferenceDictionaryFieldId fieldId)
        {
            if (!_dictionaryReferences.TryGetValue(fieldId, out IDictionary references))
            {
                throw new ArgumentException($"Unknown field {fieldId} in {_dataDescriptor.DataTypeId}");
            }

            // Relies on the factory having built Dictionary<TKey, RepositoryObjectId> for this
            // field; any other key type throws InvalidCastException.
            return (Dictionary<TKey, RepositoryObjectId>) references;
        }

        private void ClearCacheForCollection(DataReferenceCollectionFieldId ownerField)
        {
            // Clears in place rather than removing the entry, so the cache keeps its key type and
            // a later put with a different TKey still throws.
            if (_collectionCaches.TryGetValue(ownerField, out IDictionary cache))
            {
                cache.Clear();
            }
        }

        /// <summary>
        /// The Conditional attribute removes calls to this method when DEBUG is not defined. A null
        /// id passes; any other id must already be in the forward collection, and an unknown field
        /// throws KeyNotFoundException from the indexer.
        /// </summary>
        [Conditional("DEBUG")]
        private void ValidateCacheValueIsPresentInCollection(DataReferenceCollectionFieldId ownerField, RepositoryObjectId id)
        {
            if (id == null)
            {
                return;
            }

            bool idIsPresent = _forwardCollectionReferences[ownerField].Contains(id);

            if (!idIsPresent)
            {
                throw new InvalidOperationException("Only value from collection can be added to cache");
            }
        }
    }
}
