namespace Eldeza.WPF.Controls.MultiSelectTreeView;

/// <summary>
/// A tree's context menu items for a selection of items of type <typeparamref name="TItem"/>; a selection that holds
/// any other item gets no menu.
/// </summary>
public interface IContextMenuProvider<TItem> : IContextMenuProvider where TItem : class
{
}
