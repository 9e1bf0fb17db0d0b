/*
 * Lets the user reorder a list of column values by moving the selected one up or down. The initial
 * values are copied into an observable collection that both commands edit in place. Each command's
 * can-execute check stops moves past either end of the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Eldeza.Windows.Input;

namespace Eldeza.TableView.Visualization.ViewModels
{
    public sealed class SetColumnsSortingOrderViewModel : ISetColumnsSortingOrderViewModel
    {
        public SetColumnsSortingOrderViewModel(IReadOnlyList<ColumnValue> initialValidValues)
        {
            Guard.ThrowIf.Argument.IsNull(initialValidValues, nameof(initialValidValues));

            RangeValidValues = new(initialValidValues);

            // Up is disabled for the first item; for [A, B, C] it is allowed on B and C.
            MoveUpCurrentCustomEnumValue = new RelayCommand(
                o => o is not null && RangeValidValues.IndexOf((ColumnValue)o) != 0,
                MoveUp);
            MoveDownCurrentCustomEnumValue = new RelayCommand(
                o => o is not null && RangeValidValues.IndexOf((ColumnValue)o) != RangeValidValues.Count - 1,
                MoveDown);
        }

        private void MoveDown(object arg)
        {
            if (arg is null)
            {
                return;
            }

            var selectedKey = (ColumnValue)arg;

            int oldIndex = RangeValidValues.IndexOf(selectedKey);

            // For [A, B, C] with B selected, index 1 moves to 2, giving [A, C, B].
            RangeValidValues.Move(oldIndex, oldIndex + 1);
        }

        private void MoveUp(object arg)
        {
            if (arg is null)
            {
                return;
            }

            var selectedKey = (ColumnValue)arg;

            int oldIndex = RangeValidValues.IndexOf(selectedKey);

            RangeValidValues.Move(oldIndex, oldIndex - 1);
        }

        public ObservableCollection<ColumnValue> RangeValidValues { get; }
        public ICommand MoveUpCurrentCustomEnumValue { get; }
        public ICommand MoveDownCurrentCustomEnumValue { get; }
    }
}
