/*
 * Maps keys to possibly null reference values by keeping keys whose value is null in a hash set
 * and all other entries in an ordinary dictionary. Every write path keeps a key in at most one of
 * the two stores, so Count is their sum and ContainsKey checks both. Enumeration, CopyTo, Keys and
 * Values all list the dictionary entries first and the null-valued keys after them, pairing those
 * keys with null.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Eldeza.Pipeline.BimBlocks;

internal sealed class SparseNullableDictionary<TKey, TValue> : ISparseNullableDictionary<TKey, TValue>
	where TValue : class
{
	private readonly HashSet<TKey> _keysWithNullValue = new HashSet<TKey>();
	private readonly Dictionary<TKey, TValue> _keysWithValue = new Dictionary<TKey, TValue>();

	public SparseNullableDictionary()
	{ }

	public SparseNullableDictionary(SparseNullableDictionary<TKey, TValue> otherDictionary)
	{
		Guard.ThrowIf.Argument.IsNull(otherDictionary);

		_keysWithValue = new Dictionary<TKey, TValue>(otherDictionary._keysWithValue);
		_keysWithNullValue = new HashSet<TKey>(otherDictionary._keysWithNullValue);
	}

	public int Count => _keysWithValue.Count + _keysWithNullValue.Count;

	public bool IsReadOnly => false;

	public TValue? this[TKey key]
	{
		get
		{
			Guard.ThrowIf.Argument.IsNull(key);

			// The null set is checked first. A key found in neither store reaches the dictionary
			// indexer, which throws KeyNotFoundException.
			if (_keysWithNullValue.Contains(key))
			{
				return default;
			}

			return _keysWithValue[key];
		}
		set
		{
			Guard.ThrowIf.Argument.IsNull(key);

			// Assigning moves the key between stores. A null value drops any stored value and
			// records the key as null-valued, and a non-null value does the reverse, so one key
			// never appears in both.
			if (value is null)
			{
				_keysWithValue.Remove(key);
				_keysWithNullValue.Add(key);
			}
			else
			{
				_keysWithNullValue.Remove(key);
				_keysWithValue[key] = value;
			}
		}
	}

	public IEnumerable<TKey> Keys => _keysWithValue.Keys.Concat(_keysWithNullValue);
	public IEnumerable<TValue?> Values
	{
		get
		{
			foreach (var value in _keysWithValue.Values)
			{
				yield return value;
			}

			foreach (var key in _keysWithNullValue)
			{
				yield return null;
			}
		}
	}

	public void Add(KeyValuePair<TKey, TValue?> item)
	{
		Add(item.Key, item.Value);
	}

	public void Clear()
	{
		_keysWithValue.Clear();
		_keysWithNullValue.Clear();
	}

	/// <summary>
	/// A non-null pair matches only when the key is stored with an equal value, and Remove applies
	/// the same rule. A null pair matches when the key is recorded as null-valued.
	/// </summary>
	public bool Contains(KeyValuePair<TKey, TValue?> item)
	{
		if (item.Value is not null)
		{
			return _keysWithValue.Contains(new KeyValuePair<TKey, TValue>(item.Key, item.Value));
		}

		return _keysWithNullValue.Contains(item.Key);

	}

	public void CopyTo(KeyValuePair<TKey, TValue?>[] array, int arrayIndex)
	{
		Guard.ThrowIf.Argument.IsNull(array);
		// The upper bound array.Length - Count lets all Count entries fit from arrayIndex on. For
		// example, a length-5 array with Count 3 gives a bound of 2.
		Guard.ThrowIf.Argument.OutOfRange(arrayIndex, 0, array.Length - Count);

		int n = arrayIndex;
		foreach (var (key, value) in _keysWithValue)
		{
			array[n] = new KeyValuePair<TKey, TValue?>(key, value);

			n++;
		}

		foreach (var key in _keysWithNullValue)
		{
			array[n] = new KeyValuePair<TKey, TValue?>(key, null);

			n++;
		}
	}

	public bool Remove(KeyValuePair<TKey, TValue?> item)
	{
		if (item.Value is null)
		{
			return _keysWithNullValue.Remove(item.Key);
		}

		return ((ICollection<KeyValuePair<TKey, TValue>>)_keysWithValue).Remove(new KeyValuePair<TKey, TValue>(item.Key, item.Value));
	}

	public bool ContainsKey(TKey key)
	{
		Guard.ThrowIf.Argument.IsNull(key);

		return _keysWithNullValue.Contains(key) || _keysWithValue.ContainsKey(key);
	}

	public bool TryAdd(TKey key, TValue? value)
	{
		Guard.ThrowIf.Argument.IsNull(key);

		// Each branch first refuses a key held by the other store. After that it relies on the
		// target store, whose own add returns false for a duplicate.
		if (value is null)
		{
			if (_keysWithValue.ContainsKey(key))
			{
				return false;
			}

			return _keysWithNullValue.Add(key);
		}

		if (_keysWithNullValue.Contains(key))
		{
			return false;
		}

		return _keysWithValue.TryAdd(key, value);
	}

	public void Add(TKey key, TValue? value)
	{
		Guard.ThrowIf.Argument.IsNull(key);
		// TryAdd runs as the guard's argument, so the insertion happens inside this call and its
		// result is what the guard checks.
		Guard.ThrowIf.Invariant.Failed(TryAdd(key, value), "An element with key \"{0}\" already exists in dictionary", key);
	}

	public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue? value)
	{
		Guard.ThrowIf.Argument.IsNull(key);

		if (_keysWithValue.TryGetValue(key, out value))
		{
			return true;
		}

		value = default; // есть try-паттерн, по-моему, соглашениям больше следует такой подход

		// Reaching here means no non-null value exists, so true signals a key mapped to null and
		// false an absent key. The out value is null either way.
		return _keysWithNullValue.Contains(key);
	}

	public Enumerator GetEnumerator()
	{
		return new Enumerator(_keysWithValue.GetEnumerator(), _keysWithNullValue.GetEnumerator());
	}

	IEnumerator<KeyValuePair<TKey, TValue?>> IEnumerable<KeyValuePair<TKey, TValue?>>.GetEnumerator()
	{
		return GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	/// <summary>
	/// Returns the first dictionary entry if there is one, otherwise the first null-valued key
	/// paired with null. An empty collection throws InvalidOperationException.
	/// </summary>
	public KeyValuePair<TKey, TValue?> First()
	{
		var res = TryGetFirst(out var success);

		if (!success)
		{
			throw new InvalidOperationException("Attempt to get first element of empty collectino");
		}

		return res;
	}

	private KeyValuePair<TKey, TValue?> TryGetFirst(out bool success)
	{
		foreach (var item in this)
		{
			success = true;

			return item;
		}

		success = false;

		return default;
	}

	public struct Enumerator : IEnumerator<KeyValuePair<TKey, TValue?>>
	{
		private HashSet<TKey>.Enumerator _setEnumerator;

		private Dictionary<TKey, TValue>.Enumerator _dictionaryEnumerator;

		private bool _iterateOverDictionary;

		internal Enumerator(Dictionary<TKey, TValue>.Enumerator dictionaryEnumerator, HashSet<TKey>.Enumerator setEnumerator)
		{
			_iterateOverDictionary = true;
			_dictionaryEnumerator = dictionaryEnumerator;
			_setEnumerator = setEnumerator;
		}

		/// <summary>
		/// Drains the dictionary enumerator first, then clears the flag for good, so Current and
		/// later calls read from the set enumerator.
		/// </summary>
		public bool MoveNext()
		{
			if (_iterateOverDictionary)
			{
				if (_dictionaryEnumerator.MoveNext())
				{
					return true;
				}

				_iterateOverDictionary = false;
			}

			return _setEnumerator.MoveNext();
		}

		public void Reset()
		{
			// The concrete enumerators expose Reset only through IEnumerator, so each is boxed,
			// reset and unboxed back into the field. Resetting only the boxed copy would leave the
			// field unchanged.
			IEnumerator setEnumerator = _setEnumerator;
			setEnumerator.Reset();
			_setEnumerator = (HashSet<TKey>.Enumerator)setEnumerator;

			IEnumerator dictionaryEnumerator = _dictionaryEnumerator;
			dictionaryEnumerator.Reset();
			_dictionaryEnumerator = (Dictionary<TKey, TValue>.Enumerator)dictionaryEnumerator;

			_iterateOverDictionary = true;
		}

		public KeyValuePair<TKey, TValue?> Current
		{
			get
			{
				if (_iterateOverDictionary)
				{
					return new KeyValuePair<TKey, TValue?>(_dictionaryEnumerator.Current.Key, _dictionaryEnumerator.Current.Value);
				}

				return new KeyValuePair<TKey, TValue?>(_setEnumerator.Current, default);
			}
		}

		object IEnumerator.Current => Current;

		public void Dispose()
		{
			_setEnumerator.Dispose();
			_dictionaryEnumerator.Dispose();
		}
	}
}
