using System.Collections.Specialized;
using System.ComponentModel;

namespace Eldeza.Windows.Input;

/// <summary>
/// Basic <see cref="INotifyPropertyChanged"/> and <see cref="INotifyCollectionChanged"/> implementation for
/// collections.
/// </summary>
/// <typeparam name="T">Item type of the collection.</typeparam>
/// <remarks>It allows individual derivates to use this functionality via containment.</remarks>
public abstract class CollectionNotifierBase<T> : INotifyPropertyChanged, INotifyCollectionChanged
{
    /// <inheritdoc/>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <inheritdoc/>
    public event NotifyCollectionChangedEventHandler? CollectionChanged;

    /// <inheritdoc cref="INotifyPropertyChanged.PropertyChanged"/>
    public void OnPropertyChanged(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
    
    /// <inheritdoc cref="INotifyCollectionChanged.CollectionChanged"/>
    public void CollectionChangedReset()
    {
        // Reset tells listeners to re-read the whole collection, for changes that cannot be
        // described as single adds, removes or moves.
        CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    /// <inheritdoc cref="INotifyCollectionChanged.CollectionChanged"/>
    public void CollectionChangedAdded(T item, int index)
    {
        // The index must be the item's position as listeners see it, for example in a filtered
        // view rather than in the underlying storage.
        CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
    }

    /// <inheritdoc cref="INotifyCollectionChanged.CollectionChanged"/>
    public void CollectionChangedRemoved(T item, int index)
    {
        CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
    }

    /// <inheritdoc cref="INotifyCollectionChanged.CollectionChanged"/>
    public void CollectionChangedMoved(T item, int oldIndex, int newIndex)
    {
        // The event args take the new index before the old one, so the parameters are swapped on
        // purpose to match that constructor.
        CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, item, newIndex, oldIndex));
    }
}
