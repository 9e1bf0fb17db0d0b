/*
 * Decides whether a set of exchange key values matches the properties of a repository product or
 * product instance. Both public overloads check their arguments and pass the shared private method
 * a lookup delegate bound to their owner. That method walks every key value, resolves the
 * repository field through a cache keyed by owner and field id, and fails on the first missing
 * field, differing value type or value the comparer rejects. The cache lives as long as the
 * object, so reusing one instance across many comparisons searches and evaluates each owner's
 * field at most once.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.Model;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Api.CollaborationRepository.Matching;

internal sealed class KeyValuesComparison
{
    /// <summary>
    /// Cache of resolved fields per owner and field id; a null entry records that no property was
    /// found, so later lookups for the same pair skip the search too.
    /// </summary>
    private readonly Dictionary<(IReadOnlyProductInstanceComposition Owner, FamilyFieldId FieldId), RepositoryKeyField?> _repositoryFields = [];
    private readonly IKeyValueIdentityComparer _comparer;

    public KeyValuesComparison(IKeyValueIdentityComparer comparer)
    {
        Guard.ThrowIf.Argument.IsNull(comparer);
        _comparer = comparer;
    }

    public bool AreIdentical(IReadOnlyExchangePropertyValues keyValues, IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(keyValues);
        Guard.ThrowIf.Argument.IsNull(product);

        return AreIdentical(keyValues, product, fieldId => PropertyLookup.Find(product, fieldId));
    }

    public bool AreIdentical(IReadOnlyExchangePropertyValues keyValues, IReadOnlyProductInstance productInstance)
    {
        Guard.ThrowIf.Argument.IsNull(keyValues);
        Guard.ThrowIf.Argument.IsNull(productInstance);

        return AreIdentical(keyValues, productInstance, fieldId => PropertyLookup.Find(productInstance, fieldId));
    }

    private bool AreIdentical(
        IReadOnlyExchangePropertyValues keyValues,
        IReadOnlyProductInstanceComposition owner,
        Func<FamilyFieldId, IReadOnlyPropertyInstance?> findProperty)
    {
        // An empty key set matches any owner and returns true.
        foreach (var keyValue in keyValues.Values.Values)
        {
            var field = GetField(owner, keyValue.Description.ToFamilyFieldId(), findProperty);
            // The short-circuit order means a repository value is evaluated only when the field
            // exists and its value type equals the key value's type.
            if (field is null || keyValue.ValueType != field.ValueType || !_comparer.AreIdentical(keyValue, field.Value))
            {
                return false;
            }
        }

        return true;
    }

    private RepositoryKeyField? GetField(
        IReadOnlyProductInstanceComposition owner,
        FamilyFieldId fieldId,
        Func<FamilyFieldId, IReadOnlyPropertyInstance?> findProperty)
    {
        // TryGetValue also succeeds for a stored null, so a cached miss returns null here without
        // calling findProperty again.
        if (_repositoryFields.TryGetValue((owner, fieldId), out var field))
        {
            return field;
        }

        var property = findProperty(fieldId);
        field = property is null ? null : new RepositoryKeyField(property);
        // Add cannot meet an existing key, because the lookup above has just missed for this pair.
        _repositoryFields.Add((owner, fieldId), field);
        return field;
    }

    /// <summary>
    /// Wraps a repository property and evaluates it lazily, at most once, on the first read of
    /// Value.
    /// </summary>
    private sealed class RepositoryKeyField
    {
        private readonly IReadOnlyPropertyInstance _property;
        private bool _isValueRead;
        private object? _value;

        public RepositoryKeyField(IReadOnlyPropertyInstance property)
        {
            Guard.ThrowIf.Argument.IsNull(property);
            _property = property;
        }

        public Type ValueType => _property.ValueType;

        public object? Value
        {
            get
            {
                // A separate flag is needed because the evaluated value may itself be null.
                if (!_isValueRead)
                {
                    _value = _property.Evaluate().Value;
                    _isValueRead = true;
                }

                return _value;
            }
        }
    }
}
