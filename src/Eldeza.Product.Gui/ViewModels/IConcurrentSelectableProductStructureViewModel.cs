using System;

namespace Eldeza.Product.Gui.ViewModels
{
    /// <summary>
    /// Tells the product structure tree which items to select, or to clear its selection.
    /// </summary>
    public interface IConcurrentSelectableProductStructureViewModel
    {
        event EventHandler<SelectedItemsChangedEventArgs>? OnItemsSelected;

        event EventHandler<EventArgs>? OnItemsUnselected;
    }
}
