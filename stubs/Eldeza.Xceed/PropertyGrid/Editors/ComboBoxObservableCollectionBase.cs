// Stands in for ComboBoxObservableCollectionBase<TValue, TWrapper> of the maker's copy of the Xceed WPF toolkit
// (Eldeza.Xceed, not served).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors
{
    /// <summary>
    /// A combo box's items: a wrapper for each value, made by <see cref="CreateWrapper"/>; the value of a wrapper is
    /// read back by <see cref="GetValue"/>.
    /// </summary>
    public abstract class ComboBoxObservableCollectionBase<TValue, TWrapper> : ObservableCollection<TWrapper>
        where TValue : class
        where TWrapper : class
    {
        /// <summary>
        /// Makes the items again from the values, keeps the current value listed (added after them when it is not one
        /// of them) and selects its wrapper again, since the rebuilt items no longer hold the one selected.
        /// </summary>
        public void UpdateItemsAndCurrentValue(IEnumerable<TValue> values, TValue? currentValue)
        {
            Guard.ThrowIf.Argument.IsNull(values, nameof(values));
            Clear();
            foreach (var value in values)
            {
                Add(CreateWrapper(value));
            }

            if (currentValue is null)
            {
                return;
            }

            var current = this.FirstOrDefault(wrapper => GetValue(wrapper).Equals(currentValue));
            if (current is null)
            {
                current = CreateWrapper(currentValue);
                Add(current);
            }

            UpdateCurrentValue(current);
        }

        protected abstract TValue GetValue(TWrapper wrapper);

        protected abstract void UpdateCurrentValue(TWrapper wrapper);

        protected abstract TWrapper CreateWrapper(TValue wrapper);
    }
}
