/*
 * Compares an exchange property value against a repository value using the comparer for the
 * exchange value's declared type; a null repository value never counts as equal.
 */
using Eldeza.Api.Model;
using Prisarix.Common;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal static class ExchangeValueComparerProviderExtensions
{
    public static bool AreEqual(this IExchangeValueComparerProvider comparers, IExchangePropertyValue exchangeValue, object? repositoryValue)
    {
        Guard.ThrowIf.Argument.IsNull(comparers, nameof(comparers));
        Guard.ThrowIf.Argument.IsNull(exchangeValue, nameof(exchangeValue));

        if (repositoryValue is null)
        {
            return false;
        }

        return comparers.GetComparer(exchangeValue.ValueType).Equal((object)exchangeValue.Value, repositoryValue);
    }
}
