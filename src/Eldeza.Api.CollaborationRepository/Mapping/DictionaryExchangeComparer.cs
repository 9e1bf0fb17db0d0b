/*
 * Treats two read-only dictionaries as equal when they hold the same keys and each pair of
 * matching values passes the value comparer given at construction.
 */
using Prisarix.Common;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal sealed class DictionaryExchangeComparer<TKey, TValue> : ExchangeValueComparerBase<IReadOnlyDictionary<TKey, TValue>>
{
    private readonly IExchangeValueComparer<TValue> _valueComparer;

    public DictionaryExchangeComparer(IExchangeValueComparer valueComparer)
    {
        Guard.ThrowIf.Argument.IsNull(valueComparer, nameof(valueComparer));

        // The non-generic comparer must be one for TValue; otherwise this cast throws
        // InvalidCastException at construction.
        _valueComparer = (IExchangeValueComparer<TValue>)valueComparer;
    }

    protected override bool EqualCore(IReadOnlyDictionary<TKey, TValue> exchangeValue, IReadOnlyDictionary<TKey, TValue> repositoryValue)
    {
        Guard.ThrowIf.Argument.IsNull(exchangeValue, nameof(exchangeValue));
        Guard.ThrowIf.Argument.IsNull(repositoryValue, nameof(repositoryValue));

        // Equal counts plus every exchange key being found in the repository dictionary mean both
        // key sets match, so one pass over the exchange entries is enough.
        if (exchangeValue.Count != repositoryValue.Count)
        {
            return false;
        }

        foreach (KeyValuePair<TKey, TValue> entry in exchangeValue)
        {
            if (!repositoryValue.TryGetValue(entry.Key, out TValue? repositoryItem) || !AreValuesEqual(entry.Value, repositoryItem))
            {
                return false;
            }
        }

        return true;
    }

    private bool AreValuesEqual(TValue exchangeItem, TValue repositoryItem)
    {
        // Nulls are settled here because the value comparer rejects null: two nulls match, and one
        // null against a value does not.
        if (exchangeItem is null || repositoryItem is null)
        {
            return exchangeItem is null && repositoryItem is null;
        }

        return _valueComparer.Equal(exchangeItem, repositoryItem);
    }
}
