/*
 * Decides whether an exchange property value and a repository value identify the same thing by
 * delegating to the comparer provider passed to the constructor. Only the exchange value is
 * required. The repository value may be null and is passed on unchanged.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.Model;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Matching
{
    internal sealed class KeyValueIdentityComparer : IKeyValueIdentityComparer
    {
        private readonly IExchangeValueComparerProvider _identityComparers;

        public KeyValueIdentityComparer(IExchangeValueComparerProvider identityComparers)
        {
            ThrowIf.Argument.IsNull(identityComparers, nameof(identityComparers));
            _identityComparers = identityComparers;
        }

        public bool AreIdentical(IExchangePropertyValue exchangeValue, object? repositoryValue)
        {
            ThrowIf.Argument.IsNull(exchangeValue, nameof(exchangeValue));
            return _identityComparers.AreEqual(exchangeValue, repositoryValue);
        }
    }
}
