using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Eldeza.Windows.Input;

/// <summary>
/// A read-only list that tells bindings of its item and count changes.
/// </summary>
public interface IObservableReadOnlyList<T> : IReadOnlyList<T>, ICollection, INotifyPropertyChanged, INotifyCollectionChanged
{
    /// <summary>
    /// The number of items; one property for both collection interfaces.
    /// </summary>
    new int Count { get; }
}
