/*
 * Adapts any IEqualityComparer<T> to an exchange comparer, so equality comes entirely from the
 * supplied comparer once the base class has rejected nulls.
 */
using Prisarix.Common;

namespace Eldeza.Api.CollaborationRepository.Mapping;

/// <summary>
/// DefaultExchangeComparer derives from this class, passing EqualityComparer&lt;T&gt;.Default.
/// </summary>
internal class ValueEqualityExchangeComparer<T> : ExchangeValueComparerBase<T>
{
    private readonly IEqualityComparer<T> _comparer;

    public ValueEqualityExchangeComparer(IEqualityComparer<T> comparer)
    {
        Guard.ThrowIf.Argument.IsNull(comparer, nameof(comparer));

        _comparer = comparer;
    }

    protected override bool EqualCore(T exchangeValue, T repositoryValue)
    {
        Guard.ThrowIf.Argument.IsNull(exchangeValue, nameof(exchangeValue));
        Guard.ThrowIf.Argument.IsNull(repositoryValue, nameof(repositoryValue));

        return _comparer.Equals(exchangeValue, repositoryValue);
    }
}
