/*
 * Wraps a property description so that edits become undoable and everything else passes through.
 * Every getter, GetPropertyType, GetValue and every event subscription is forwarded to the inner
 * description unchanged. SetValue goes through the shared edit history instead, as a
 * ChangePropertyOperation.
 */
using System;
using System.Collections.Generic;
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations;
using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.IfcMapping.Visualization.Implementation.EditHistory
{
	internal sealed class UndoablePropertyDescription : IPropertyDescription
	{
		/// <summary>
		/// The wrapped description. It supplies all metadata, holds every event handler and is the
		/// target of value changes.
		/// </summary>
		private readonly IPropertyDescription _inner;
		/// <summary>
		/// The shared history that every value change is sent to.
		/// </summary>
		private readonly IConcurrentEditHistory _history;

		public UndoablePropertyDescription(IPropertyDescription inner, IConcurrentEditHistory history)
		{
			Guard.ThrowIf.Argument.IsNull(history);
			Guard.ThrowIf.Argument.IsNull(inner);

			_inner = inner;
			_history = history;
		}

		public string DisplayName => _inner.DisplayName;

		public string? Watermark => _inner.Watermark;

		public string? CategoryName => _inner.CategoryName;

		public string Description => _inner.Description;

		public PropertyOrder PropertyOrder => _inner.PropertyOrder;

		public bool HasDefaultValue => _inner.HasDefaultValue;

		public object DefaultValue => _inner.DefaultValue;

		public bool IsValueEditorReadOnly => _inner.IsValueEditorReadOnly;

		public bool IsBrowsable => _inner.IsBrowsable;

		public LockState LockState => _inner.LockState;

		public EvaluationState EvaluationState => _inner.EvaluationState;

		public IReadOnlyList<IContextMenuItem> ContextMenuItems => _inner.ContextMenuItems;

		public Eldeza.CommonValueObjects.RangeValues RangeValidValues => _inner.RangeValidValues;

		public event EventHandler? ValueChanged
		{
			// Handlers are attached directly to the inner description; this wrapper keeps no
			// handler list of its own.
			add => _inner.ValueChanged += value;
			remove => _inner.ValueChanged -= value;
		}

		public event EventHandler? LockStateChanged
		{
			add => _inner.LockStateChanged += value;
			remove => _inner.LockStateChanged -= value;
		}

		public event EventHandler? EvaluationStateChanged
		{
			add => _inner.EvaluationStateChanged += value;
			remove => _inner.EvaluationStateChanged -= value;
		}

		public event EventHandler? IsValueEditorReadOnlyChanged
		{
			add => _inner.IsValueEditorReadOnlyChanged += value;
			remove => _inner.IsValueEditorReadOnlyChanged -= value;
		}

		public event EventHandler? WatermarkChanged
		{
			add => _inner.WatermarkChanged += value;
			remove => _inner.WatermarkChanged -= value;
		}

		public event EventHandler? RangeValidValuesChanged
		{
			add => _inner.RangeValidValuesChanged += value;
			remove => _inner.RangeValidValuesChanged -= value;
		}

		public event EventHandler? IsBrowsableChanged
		{
			add => _inner.IsBrowsableChanged += value;
			remove => _inner.IsBrowsableChanged -= value;
		}

		public Type GetPropertyType() => _inner.GetPropertyType();

		public object? GetValue() => _inner.GetValue();

		/// <summary>
		/// Writes nothing to the inner description directly. It passes the inner description, the
		/// current value and the new value to the operation and leaves execution to the history.
		/// </summary>
		public void SetValue(object? value)
		{
			// object.Equals treats two nulls as equal and compares boxed values by value. A
			// current value of 5 with a new value of 5 returns here, so no entry is added to the
			// history.
			if (object.Equals(_inner.GetValue(), value))
				return;

			// The current value is read here, before the history executes the operation.
			var operation = new ChangePropertyOperation(_inner, _inner.GetValue(), value);
			_history.Execute(operation);
		}
	}
}
