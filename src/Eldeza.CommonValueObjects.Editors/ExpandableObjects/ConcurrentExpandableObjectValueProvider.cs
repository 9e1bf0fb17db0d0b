/*
 * Adapts a pair of get and set delegates into an IConcurrentValueProvider that borrows its
 * read-only, browsable and event state from an existing property description. Reads and writes of
 * Value go straight to the delegates, while lock, evaluation and range state are fixed constants.
 * Most change events are forwarded by subscribing the caller's handler directly on the
 * description. The description must therefore implement each change interface cast to here, or the
 * subscription throws InvalidCastException.
 */
using Eldeza.PropertyPage.Interfaces;
using System;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects
{
    internal sealed class ConcurrentExpandableObjectValueProvider : IConcurrentValueProvider
    {
        private readonly IPropertyDescription _propertyDescription;
        private readonly global::System.Type _valueType;
        private readonly Func<object?> _getValueFunc;
        private readonly Action<object?> _setValueAction;

        internal ConcurrentExpandableObjectValueProvider(
                                                        IPropertyDescription propertyDescription,
                                                        global::System.Type valueType,
                                                        Func<object?> getValueFunc,
                                                        Action<object?> setValueAction
                                                        )
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
            Guard.ThrowIf.Argument.IsNull(valueType, nameof(valueType));
            Guard.ThrowIf.Argument.IsNull(getValueFunc, nameof(getValueFunc));
            Guard.ThrowIf.Argument.IsNull(setValueAction, nameof(setValueAction));
            _propertyDescription = propertyDescription;
            _valueType = valueType;
            _getValueFunc = getValueFunc;
            _setValueAction = setValueAction;
            ((IValueChanged)_propertyDescription).ValueChanged +=
                (object? sender, EventArgs args) =>
                {
                    ValueChanged?.Invoke(sender, args);
                };
        }

        /// <summary>
        /// Calls the getter on every read. It reports the runtime type of the current value and
        /// falls back to the declared type when the value is null.
        /// </summary>
        public global::System.Type ValueType => Value?.GetType() ?? _valueType;

        public object? Value
        {
            get { 
                return _getValueFunc.Invoke(); }

            set
            {
                _setValueAction.Invoke(value);
                // Raised with this provider as sender, in addition to any ValueChanged that the
                // description raises and the constructor forwards.
                ValueChanged?.Invoke(this, EventArgs.Empty); ;
            }
        }

        /// <summary>
        /// These three members ignore the description, even though their matching change events are
        /// forwarded to it.
        /// </summary>
        public LockState LockState => LockState.Unlocked;

        public EvaluationState EvaluationState => EvaluationState.Ok;

        /// <summary>
        /// Also read-only while Value is null, whatever the description reports.
        /// </summary>
        public bool IsValueEditorReadOnly => _propertyDescription.IsValueEditorReadOnly || Value is null;

        public bool IsBrowsable => _propertyDescription.IsBrowsable;

        public RangeValues RangeValidValues => RangeValues.Empty;

        public event EventHandler? ValueChanged;
        public event EventHandler LockStateChanged
        {
            add
            {
                ((ILockStateChanged)_propertyDescription).LockStateChanged += value;
            }

            remove
            {
                ((ILockStateChanged)_propertyDescription).LockStateChanged -= value;
            }
        }

        public event EventHandler EvaluationStateChanged
        {
            add
            {
                ((IEvaluationStateChanged)_propertyDescription).EvaluationStateChanged += value;
            }

            remove
            {
                ((IEvaluationStateChanged)_propertyDescription).EvaluationStateChanged -= value;
            }
        }

        public event EventHandler IsValueEditorReadOnlyChanged
        {
            // The handler is also subscribed to ValueChanged because IsValueEditorReadOnly depends
            // on whether Value is null; remove detaches both subscriptions.
            add
            {
                ((IIsValueEditorReadOnlyChanged)_propertyDescription).IsValueEditorReadOnlyChanged += value;
                ((IValueChanged)_propertyDescription).ValueChanged += value;
            }

            remove
            {
                ((IIsValueEditorReadOnlyChanged)_propertyDescription).IsValueEditorReadOnlyChanged -= value;
                ((IValueChanged)_propertyDescription).ValueChanged -= value;
            }
        }

        public event EventHandler IsBrowsableChanged
        {
            add
            {
                ((IIsBrowsableChanged)_propertyDescription).IsBrowsableChanged += value;
            }

            remove
            {
                ((IIsBrowsableChanged)_propertyDescription).IsBrowsableChanged -= value;
            }
        }

        public event EventHandler RangeValidValuesChanged
        {
            add
            {
                ((IRangeValidValuesChanged)_propertyDescription).RangeValidValuesChanged += value;
            }

            remove
            {
                ((IRangeValidValuesChanged)_propertyDescription).RangeValidValuesChanged -= value;
            }
        }
    }
}
