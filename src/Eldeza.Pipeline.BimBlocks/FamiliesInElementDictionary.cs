/*
 * A read-only map from family facade id to a context-tagged family set, kept as a struct around a
 * plain Dictionary. Values come from one of two sources. The first is an immutable dictionary of
 * family sets, each tagged with the empty instance context. The second is the nested Builder,
 * which fills a dictionary and hands that same dictionary to the result once. Equality compares
 * entries key by key, the hash uses count and keys, and a struct Enumerator lets foreach run over
 * the dictionary's own enumerator without allocation.
 */
using Prisarix.Common.Guard;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

#pragma warning disable CA1710 // Identifiers should have correct suffix
public readonly struct FamiliesInElementDictionary :
    IReadOnlyDictionary<FamilyFacadeId, FamiliesWithContextImmutableCollection>,
    IEquatable<FamiliesInElementDictionary>
{
    /// <summary>
    /// One dictionary shared by Empty and by the parameterless constructor; nothing in this type
    /// adds to it.
    /// </summary>
    private static Dictionary<FamilyFacadeId, FamiliesWithContextImmutableCollection>
        EmptyDictionary { get; } = new ();

    public static FamiliesInElementDictionary Empty { get; } = new (EmptyDictionary);

    private readonly Dictionary<FamilyFacadeId, FamiliesWithContextImmutableCollection>
        _dictionary;

    /// <summary>
    /// Takes the dictionary as is, without copying; used by Builder.Build and for the empty value.
    /// </summary>
    private FamiliesInElementDictionary(
        Dictionary<FamilyFacadeId, FamiliesWithContextImmutableCollection> dictionary)
    {
        _dictionary = dictionary;
    }

    public FamiliesInElementDictionary(
        IImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection> immutableDictionary)
    {
        ThrowIf.Argument.IsNull(immutableDictionary, nameof(immutableDictionary));

        var resultDictionary = new Dictionary<FamilyFacadeId, FamiliesWithContextImmutableCollection>(
            immutableDictionary.Count);

        // Each family set is converted with the empty context, so entries built this way carry no
        // instance context.
        foreach (var (key, value) in immutableDictionary)
        {
            resultDictionary.Add(key, value.WithContext(InstanceContextId.EmptyContextId));
        }

        _dictionary = resultDictionary;
    }

    public FamiliesInElementDictionary()
    {
        _dictionary = EmptyDictionary;
    }

    public int Count => _dictionary.Count;

    public bool ContainsKey(FamilyFacadeId key)
    {
        ThrowIf.Argument.IsNull(key, nameof(key));

        return _dictionary.ContainsKey(key);
    }

    public bool TryGetValue(
        FamilyFacadeId facadeId,
        [MaybeNullWhen(false)]
        out FamiliesWithContextImmutableCollection value)
    {
        ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
        // default(FamiliesInElementDictionary) leaves _dictionary null; the field guard checks for
        // this before the lookup.
        ThrowIf.Field.IsNull(_dictionary, nameof(_dictionary));

        return _dictionary.TryGetValue(facadeId, out value);
    }

    /// <summary>
    /// A missing key throws KeyNotFoundException, as Dictionary does; use TryGetValue for optional
    /// lookups.
    /// </summary>
    public FamiliesWithContextImmutableCollection this[FamilyFacadeId key] => _dictionary[key];

    public IEnumerable<FamilyFacadeId> Keys => _dictionary.Keys;

    public IEnumerable<FamiliesWithContextImmutableCollection> Values => _dictionary.Values;

    public Enumerator GetEnumerator()
    {
        return new Enumerator(_dictionary.GetEnumerator());
    }

    IEnumerator<KeyValuePair<FamilyFacadeId, FamiliesWithContextImmutableCollection>>
        IEnumerable<KeyValuePair<FamilyFacadeId, FamiliesWithContextImmutableCollection>>.
        GetEnumerator()
    {
        return GetEnumerator();
    }

    System.Collections.IEnumerator
        System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Collects entries before a single Build; use the parameterless or capacity constructor, since
    /// default(Builder) has a null dictionary that the field guards check for.
    /// </summary>
    public struct Builder
    {
        private readonly
            Dictionary<FamilyFacadeId, FamiliesWithContextImmutableCollection>
            _dictionary;

        /// <summary>
        /// Set by Build; afterwards Add, SetValue and a second Build throw, so the dictionary
        /// handed to the built value is not changed through the builder.
        /// </summary>
        private bool _built;

        public Builder()
        {
            _built = false;

            _dictionary = new Dictionary<
                FamilyFacadeId,
                FamiliesWithContextImmutableCollection>();
        }

        public Builder(int capacity)
        {
            _built = false;

            _dictionary = new Dictionary<
                FamilyFacadeId,
                FamiliesWithContextImmutableCollection>(capacity);
        }

        public FamiliesInElementDictionary Build()
        {
            ThrowIf.Field.IsNull(_dictionary, nameof(_dictionary));
            ThrowIfAlreadyBuilt();

            _built = true;

            return new FamiliesInElementDictionary(_dictionary);
        }

        public bool ContainsKey(FamilyFacadeId key)
        {
            ThrowIf.Argument.IsNull(key, nameof(key));
            ThrowIf.Field.IsNull(_dictionary, nameof(_dictionary));

            return _dictionary.ContainsKey(key);
        }

        public void Add(
            FamilyFacadeId key,
            FamiliesWithContextImmutableCollection value)
        {
            ThrowIf.Argument.IsNull(key, nameof(key));
            ThrowIf.Argument.IsNull(value, nameof(value));
            ThrowIf.Field.IsNull(_dictionary, nameof(_dictionary));
            ThrowIfAlreadyBuilt();

            // Dictionary.Add throws on a duplicate key; SetValue overwrites instead.
            _dictionary.Add(key, value);
        }

        public void SetValue(
            FamilyFacadeId key,
            FamiliesWithContextImmutableCollection value)
        {
            ThrowIf.Argument.IsNull(key, nameof(key));
            ThrowIf.Argument.IsNull(value, nameof(value));
            ThrowIf.Field.IsNull(_dictionary, nameof(_dictionary));
            ThrowIfAlreadyBuilt();

            _dictionary[key] = value;
        }

        private void ThrowIfAlreadyBuilt()
        {
            if (_built)
            {
                throw new Exception(
                    $"{nameof(FamiliesInElementDictionary)}.{nameof(Builder)} " +
                    $"should be called only once");
            }
        }
    }

    public bool Equals(FamiliesInElementDictionary other)
    {
        // The same dictionary instance, for example two copies of Empty, is equal without walking
        // entries.
        if (_dictionary.Equals(other._dictionary))
        {
            return true;
        }

        if (_dictionary.Count != other._dictionary.Count)
        {
            return false;
        }

        // With equal counts, every key of this dictionary found in the other with an equal value
        // proves both hold the same pairs. Example: {F1: a} and {F1: a} in separate dictionaries
        // pass the count check (1 = 1), find F1, compare a with a, and return true.
        foreach (var (facadeId, families) in _dictionary)
        {
            if (!other._dictionary.TryGetValue(facadeId, out var otherFamilies))
            {
                return false;
            }

            if (!families.Equals(otherFamilies))
            {
                return false;
            }
        }

        return true;
    }

    public override bool Equals(object? obj)
    {
        return obj is FamiliesInElementDictionary dictionary && Equals(dictionary);
    }

    public override int GetHashCode()
    {
        // Hashes the count and keys without regard to order, so values holding the same pairs get
        // the same hash.
        var hash = _dictionary.Count;

        foreach (var key in _dictionary.Keys)
        {
            hash ^= key.GetHashCode();
        }

        return hash;
    }

    /// <summary>
    /// Wraps the dictionary's struct enumerator so foreach over the map does not allocate; when the
    /// interface enumerator is set, it takes precedence in every member.
    /// </summary>
    public struct Enumerator :
        IEnumerator<KeyValuePair<FamilyFacadeId, FamiliesWithContextImmutableCollection>>
    {
        private Dictionary<FamilyFacadeId, FamiliesWithContextImmutableCollection>.Enumerator
            _dictionaryEnumerator;
        private readonly IEnumerator<KeyValuePair<FamilyFacadeId, FamiliesWithContextImmutableCollection>>? _defaultEnumerator;

        public Enumerator(Dictionary<FamilyFacadeId, FamiliesWithContextImmutableCollection>.Enumerator enumerator)
        {
            _dictionaryEnumerator = enumerator;
            _defaultEnumerator = null;
        }

        public bool MoveNext()
        {
            return _defaultEnumerator?.MoveNext() ?? _dictionaryEnumerator.MoveNext();
        }

        public void Reset()
        {
            if (_defaultEnumerator != null)
            {
                _defaultEnumerator.Reset();
                return;
            }

            // Reset exists only as an explicit interface member on Dictionary's enumerator. The
            // struct is therefore boxed, reset, and the reset copy unboxed back into the field.
            // Without that write-back, the field would keep its old position.
            var boxedEnumerator = (System.Collections.IEnumerator)_dictionaryEnumerator;
            boxedEnumerator.Reset();
            _dictionaryEnumerator =
                (Dictionary<FamilyFacadeId, FamiliesWithContextImmutableCollection>.Enumerator)boxedEnumerator;
        }

        public KeyValuePair<FamilyFacadeId, FamiliesWithContextImmutableCollection> Current =>
            _defaultEnumerator?.Current ?? _dictionaryEnumerator.Current;

        object System.Collections.IEnumerator.Current => Current;

        public void Dispose()
        {
            if (_defaultEnumerator != null)
            {
                _defaultEnumerator.Dispose();
                return;
            }

            _dictionaryEnumerator.Dispose();
        }
    }
}
