namespace Eldeza.Windows.Input;

/// <summary>
/// A list whose items a filter shows or hides.
/// </summary>
public interface IFilteredList<T>
{
    /// <summary>
    /// Every item, the hidden ones included.
    /// </summary>
    IReadOnlyList<T> NotFilteredListView { get; }

    /// <summary>
    /// Setting the filter applies it to the items.
    /// </summary>
    Predicate<T> Filter { set; }
}
