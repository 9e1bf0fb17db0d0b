using System.Collections;
using System.ComponentModel;

namespace Eldeza.Windows.Input;

/// <summary>
/// Read-only view over the shared entry list that exposes every entry, hidden ones included.
/// </summary>
internal sealed class RawFilteredListView<T> : IReadOnlyList<T> where T : class, INotifyPropertyChanged
{
    private readonly List<Entry<T>> _list;

    public RawFilteredListView(List<Entry<T>> list)
    {
        Guard.ThrowIf.Argument.IsNull(list);
        _list = list;
    }

    public int Count => _list.Count;

    public T this[int index] => _list[index].Value;

    public IEnumerator<T> GetEnumerator() => _list.Select(entry => entry.Value).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
