/*
 * Exposes the unfiltered view of an ObservableFilteredListStorage as an ICollectionModifier.
 * Count, the indexer and ToList read NotFilteredListView, while Add, Remove, Insert and RemoveAt
 * are forwarded to the storage itself. Indexes given to Insert and RemoveAt are therefore checked
 * against the unfiltered count, not against what the filter currently shows.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eldeza.Windows.Input;

namespace Eldeza.ProjectExplorer.ViewModels;

public sealed class ObservableFilteredListStorageNotFilteredListViewAdapter<T> : ICollectionModifier<T>
	where T : class, INotifyPropertyChanged
{
	private readonly ObservableFilteredListStorage<T> _observableFilteredListStorage;

	public ObservableFilteredListStorageNotFilteredListViewAdapter(
		ObservableFilteredListStorage<T> observableFilteredListStorage)
	{
		Guard.ThrowIf.Argument.IsNull(observableFilteredListStorage);

		_observableFilteredListStorage = observableFilteredListStorage;
	}

	public int Count => _observableFilteredListStorage.NotFilteredListView.Count;

	public T this[int index]
	{
		get
		{
			Guard.ThrowIf.Argument.OutOfRange(index, 0, Count - 1);

			return _observableFilteredListStorage.NotFilteredListView[index];
		}
	}

	public void Add(T item)
	{
		Guard.ThrowIf.Argument.IsNull(item);

		_observableFilteredListStorage.Add(item);
	}

	public bool Remove(T item)
	{
		Guard.ThrowIf.Argument.IsNull(item);

		return _observableFilteredListStorage.Remove(item);
	}

	public void Insert(int index, T item)
	{
		Guard.ThrowIf.Argument.IsNull(item);
		// Insert accepts an index equal to Count so an item can be appended. With Count 3 it
		// allows 0..3, whereas RemoveAt and the indexer allow only 0..2.
		Guard.ThrowIf.Argument.OutOfRange(index, 0, Count);

		_observableFilteredListStorage.Insert(index, item);
	}

	public void RemoveAt(int index)
	{
		Guard.ThrowIf.Argument.OutOfRange(index, 0, Count - 1);

		_observableFilteredListStorage.RemoveAt(index);
	}

	public List<T> ToList()
		=> _observableFilteredListStorage.NotFilteredListView.ToList();
}
