/*
 * Caches one property's value and states for one family cache entry, serving them to the property
 * page and turning edits into repository commands. Initial values come from the property
 * description given to the constructor. Setting Value sends a PropertyValuesChangedCommand for the
 * owning families and updates the local copy without raising ValueChanged. InvalidateValue rereads
 * the current description from the cache entry and raises change events; it is the path by which
 * repository updates reach this object.
 */
#region Usings

using System;
using System.Collections;
using Eldeza.CommonValueObjects;
using Eldeza.Editor.Basic.Events.PropertyPage;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Extensions;

#endregion

namespace Eldeza.ModelsRepository.PropertyPage
{
    internal sealed class ConcurrentPropertyValueCache : IConcurrentPropertyValueCache
    {
        private readonly IDataCacheEntry<IFamilyDescriptionData> _cacheEntry;
        private readonly DataValueFieldId _fieldId;
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private object? _value;
        private EvaluationState _evaluationState;
        private LockState _lockState;
        private bool _isValueEditorReadOnly;
        private RangeValues _rangeValidValues;

        public ConcurrentPropertyValueCache(
            IConcurrentRepositoryCommandsClient commandsClient,
            IDataCacheEntry<IFamilyDescriptionData> cacheEntry,
            IPropertyDescriptionData propertyDescriptionData)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescriptionData);
            Guard.ThrowIf.Argument.IsNull(commandsClient);
            Guard.ThrowIf.Argument.IsNull(cacheEntry);

            _cacheEntry = cacheEntry;
            _commandsClient = commandsClient;
            _fieldId = propertyDescriptionData.PropertyId;
            // The editor is read-only exactly when the constant is not editable.
            _isValueEditorReadOnly = !propertyDescriptionData.IsConstantEditable;
            _value = propertyDescriptionData.Value;
            _lockState = propertyDescriptionData.GetLockState();
            _evaluationState = propertyDescriptionData.GetEvaluationState();
            _rangeValidValues = propertyDescriptionData.RangeValidValues;
            ValueType = propertyDescriptionData.ValueType;
        }

        public Type ValueType { get; }

        public object? Value
        {
            get => _value;
            set
            {
                // Unchanged values, including collections with equal contents, send no command.
                // Because this check precedes the null guard, assigning null while the cached
                // value is already null returns quietly instead of throwing.
                if (ValueEquals(_value, value))
                    return;

                Guard.ThrowIf.Variable.IsNull(value);
                // Throws when the cache entry currently holds no data, since the command needs the
                // entry's owner family ids.
                Guard.ThrowIf.Precondition.Failed(
                    _cacheEntry.TryGetData(out IFamilyDescriptionData? familyDescriptionData),
                    "Cache entry does not contain data");
                
                var command = new PropertyValuesChangedCommand(familyDescriptionData.OwnerFamilyIds, _fieldId, value);
                _commandsClient.SendCommand<EmptyOutput>(command);
                
                // The local copy is updated only after the command is built and sent, so if either
                // step throws the cache keeps its previous value.
                _value = value;
            }
        }

        /// <summary>
        /// Object.Equals handles identical references, equal boxed values and equal strings; beyond
        /// that, two non-null enumerables are compared by contents, so two distinct int arrays {1,
        /// 2} count as equal here. Any other pair is unequal.
        /// </summary>
        private static bool ValueEquals(object? left, object? right)
        {
            if (Equals(left, right))
                return true;

            if (left == null)
                return false;

            if (right == null)
                return false;

            if (left is IEnumerable leftEnumerable
                && right is IEnumerable rightEnumerable)
            {
                return leftEnumerable.EqualsCollection(rightEnumerable);
            }

            return false;
        }

        public LockState LockState
        {
            get => _lockState;
            // LockStateChanged fires only when the state actually changes.
            private set
            {
                if (_lockState == value)
                    return;

                _lockState = value;
                LockStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public EvaluationState EvaluationState
        {
            get => _evaluationState;
            // As with lock state, EvaluationStateChanged fires only on a real change.
            private set
            {
                if (_evaluationState == value)
                    return;

                _evaluationState = value;
                EvaluationStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsValueEditorReadOnly
        {
            get => _isValueEditorReadOnly;
            // Unlike the lock and evaluation setters, this one and RangeValidValues raise their
            // event on every assignment, so each InvalidateValue notifies their subscribers even
            // when nothing changed.
            private set
            {
                _isValueEditorReadOnly = value;
                IsValueEditorReadOnlyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Always browsable, so IsBrowsableChanged has empty accessors and handlers added to it are
        /// discarded.
        /// </summary>
        public bool IsBrowsable => true;

        public RangeValues RangeValidValues
        {
            get => _rangeValidValues;
            private set
            {
                _rangeValidValues = value;
                RangeValidValuesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler? ValueChanged;
        public event EventHandler? LockStateChanged;
        public event EventHandler? EvaluationStateChanged;
        public event EventHandler? IsValueEditorReadOnlyChanged;
        public event EventHandler? IsBrowsableChanged
        {
            add { }
            remove { }
        }
        public event EventHandler? RangeValidValuesChanged;

        /// <summary>
        /// Returns silently, leaving all cached state as it was, if the entry has no data or no
        /// longer describes this field. Otherwise the states are refreshed first and ValueChanged
        /// is raised last and unconditionally.
        /// </summary>
        public void InvalidateValue()
        {
            if (!_cacheEntry.TryGetData(out IFamilyDescriptionData? familyDescriptionData))
                return;

            if (!familyDescriptionData.TryGetPropertyDescription(_fieldId, out IPropertyDescriptionData? propertyDescriptionData))
                return;
            
            LockState = propertyDescriptionData.GetLockState();
            EvaluationState = propertyDescriptionData.GetEvaluationState();
            IsValueEditorReadOnly = !propertyDescriptionData.IsConstantEditable;
            RangeValidValues = propertyDescriptionData.RangeValidValues;
            // Writing the field instead of the Value setter keeps a value read back from the
            // repository from being sent out again as a command.
            _value = propertyDescriptionData.Value;
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
