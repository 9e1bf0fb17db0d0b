/*
 * Decides whether an exchange property value and a repository value are identical.
 */
using Eldeza.Api.Model;

namespace Eldeza.Api.CollaborationRepository.Matching;

internal interface IKeyValueIdentityComparer
{
    bool AreIdentical(IExchangePropertyValue exchangeValue, object? repositoryValue);
}
