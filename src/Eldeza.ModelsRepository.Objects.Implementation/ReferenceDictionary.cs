/*
 * Presents a reference-dictionary field of a repository object as an IReferenceDictionary and
 * stores no entries itself. Every read and write goes to the object's reflection with the field
 * id. Keys, Values and enumeration each query GetDictionaryReferences again, so two enumerations
 * can differ if the field changes between them. Null keys are rejected throughout, and the setter
 * also rejects null values.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.ModelsRepository.Objects.Implementation;

sealed class ReferenceDictionary<TKey, TValue> : IReferenceDictionary<TKey, TValue> where TValue : class, IRepositoryObject
{
    private readonly IRepositoryObjectReflection _repositoryObjectReflection;
    private readonly DataReferenceDictionaryFieldId _dictionaryFieldId;

    internal ReferenceDictionary(IRepositoryObjectReflection repositoryObjectReflection, DataReferenceDictionaryFieldId dictionaryFieldId)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObjectReflection);
        Guard.ThrowIf.Argument.IsNull(dictionaryFieldId);

        _repositoryObjectReflection = repositoryObjectReflection;
        _dictionaryFieldId = dictionaryFieldId;
    }

    #region IReferenceDictionary<TKey, TValue>

    public int Count
        => _repositoryObjectReflection.GetDictionaryReferencesCount(_dictionaryFieldId);

    public IEnumerable<TKey> Keys
        => _repositoryObjectReflection.GetDictionaryReferences<TKey, TValue>(_dictionaryFieldId).Select(x => x.Key);

    public IEnumerable<TValue> Values
        => _repositoryObjectReflection.GetDictionaryReferences<TKey, TValue>(_dictionaryFieldId).Select(x => x.Value);

    public TValue this[TKey key]
    {
        // Built on TryGetValue. A missing key throws KeyNotFoundException whose message is the
        // key's text; for example, a missing key 7 gives the message "7".
        get
        {
            Guard.ThrowIf.Argument.IsNull(key);
            if (!TryGetValue(key, out var value))
                throw new KeyNotFoundException(key.ToString());

            return value;
        }
        set
        {
            // The value is checked before the key, so a call with both null reports the value
            // argument.
            Guard.ThrowIf.Argument.IsNull(value);
            Guard.ThrowIf.Argument.IsNull(key);

            _repositoryObjectReflection.SetToReferenceDictionary(_dictionaryFieldId, key, value);
        }
    }

    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        => _repositoryObjectReflection.GetDictionaryReferences<TKey, TValue>(_dictionaryFieldId).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator()
        => GetEnumerator();

    public bool ContainsKey(TKey key)
    {
        Guard.ThrowIf.Argument.IsNull(key);
        // Uses the same lookup as TryGetValue and throws the found value away.
        return _repositoryObjectReflection.TryGetDictionaryReference<TKey, TValue>(_dictionaryFieldId, key, out _);
    }

    public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue value)
    {
        Guard.ThrowIf.Argument.IsNull(key);
        return _repositoryObjectReflection.TryGetDictionaryReference(_dictionaryFieldId, key, out value);
    }

    /// <summary>
    /// Works in two steps: the reflection first creates a standalone object, and then it is stored
    /// under the key. This differs from ReferenceCollection.New, which creates the object inside
    /// the field.
    /// </summary>
    public TRepositoryObjectInheritor New<TRepositoryObjectInheritor>(TKey key) where TRepositoryObjectInheritor : class, TValue
    {
        Guard.ThrowIf.Argument.IsNull(key);

        var value = _repositoryObjectReflection.NewObject<TRepositoryObjectInheritor>();
        _repositoryObjectReflection.SetToReferenceDictionary<TKey, TRepositoryObjectInheritor>(_dictionaryFieldId, key, value);
        return value;
    }

    /// <summary>
    /// Delegates removal by key to the reflection. A null key throws before any call is made.
    /// </summary>
    public void Remove(TKey key)
    {
        Guard.ThrowIf.Argument.IsNull(key);
        _repositoryObjectReflection.RemoveFromReferenceDictionary(_dictionaryFieldId, key);
    }
    #endregion
}
