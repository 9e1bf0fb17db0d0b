/*
 * Compares two read-only lists positionally: same length, and each pair at the same index equal
 * under the item comparer given at construction.
 */
using Prisarix.Common;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal sealed class SequenceExchangeComparer<TItem> : ExchangeValueComparerBase<IReadOnlyList<TItem>>
{
    private readonly IExchangeValueComparer<TItem> _itemComparer;

    public SequenceExchangeComparer(IExchangeValueComparer itemComparer)
    {
        Guard.ThrowIf.Argument.IsNull(itemComparer, nameof(itemComparer));

        // The comparer must be one for TItem, else this cast throws InvalidCastException at
        // construction.
        _itemComparer = (IExchangeValueComparer<TItem>)itemComparer;
    }

    protected override bool EqualCore(IReadOnlyList<TItem> exchangeValue, IReadOnlyList<TItem> repositoryValue)
    {
        Guard.ThrowIf.Argument.IsNull(exchangeValue, nameof(exchangeValue));
        Guard.ThrowIf.Argument.IsNull(repositoryValue, nameof(repositoryValue));

        // Different lengths fail at once, so [1, 2] against [1, 2, 3] is false without comparing
        // any item.
        if (exchangeValue.Count != repositoryValue.Count)
        {
            return false;
        }

        for (int index = 0; index < exchangeValue.Count; ++index)
        {
            if (!ItemsEqual(exchangeValue[index], repositoryValue[index]))
            {
                return false;
            }
        }

        return true;
    }

    private bool ItemsEqual(TItem exchangeItem, TItem repositoryItem)
    {
        // Nulls are settled here since the item comparer rejects null: ["a", null] equals ["a",
        // null] but not ["a", "b"].
        if (exchangeItem is null || repositoryItem is null)
        {
            return exchangeItem is null && repositoryItem is null;
        }

        return _itemComparer.Equal(exchangeItem, repositoryItem);
    }
}
