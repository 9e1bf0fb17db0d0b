/*
 * Compares byte arrays by content: equal length and identical bytes at every position, so two
 * separate arrays holding the same bytes are equal.
 */
using Prisarix.Common;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal sealed class ByteArrayExchangeComparer : ExchangeValueComparerBase<byte[]>
{
    protected override bool EqualCore(byte[] exchangeValue, byte[] repositoryValue)
    {
        Guard.ThrowIf.Argument.IsNull(exchangeValue, nameof(exchangeValue));
        Guard.ThrowIf.Argument.IsNull(repositoryValue, nameof(repositoryValue));

        return exchangeValue.AsSpan().SequenceEqual(repositoryValue);
    }
}
