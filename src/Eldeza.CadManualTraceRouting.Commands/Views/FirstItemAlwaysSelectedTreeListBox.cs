/*
 * A list box the user cannot interact with, which re-selects its first item whenever its items
 * change.
 */
using System.Collections.Specialized;
using System.Windows.Controls;

namespace Eldeza.CadManualTraceRouting.Commands.Views;

public sealed class FirstItemAlwaysSelectedTreeListBox : ListBox
{
    public FirstItemAlwaysSelectedTreeListBox()
    {
        IsEnabled = false;
    }

    protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
    {
        Guard.ThrowIf.Argument.IsNull(e, nameof(e));

        base.OnItemsChanged(e);

        if (Items.Count > 0)
        {
            // This runs after the base handler so that index 0 refers to the updated item list.
            SelectedIndex = 0;
        }
    }
}
