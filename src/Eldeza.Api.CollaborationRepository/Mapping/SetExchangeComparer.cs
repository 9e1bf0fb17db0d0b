/*
 * Compares read-only sets by membership, using the exchange set's SetEquals.
 */
using Prisarix.Common;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal sealed class SetExchangeComparer<TItem> : ExchangeValueComparerBase<IReadOnlySet<TItem>>
{
    protected override bool EqualCore(IReadOnlySet<TItem> exchangeValue, IReadOnlySet<TItem> repositoryValue)
    {
        Guard.ThrowIf.Argument.IsNull(exchangeValue, nameof(exchangeValue));
        Guard.ThrowIf.Argument.IsNull(repositoryValue, nameof(repositoryValue));

        // Unequal counts return false without running SetEquals, so {1, 2} against {1, 2, 3} stops
        // here.
        return exchangeValue.Count == repositoryValue.Count && exchangeValue.SetEquals(repositoryValue);
    }
}
