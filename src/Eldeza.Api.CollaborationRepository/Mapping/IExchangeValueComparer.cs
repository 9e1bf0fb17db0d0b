/*
 * Compares an exchange value with a repository value of ValueType.
 */
namespace Eldeza.Api.CollaborationRepository.Mapping;

internal interface IExchangeValueComparer
{
    Type ValueType { get; }

    bool Equal(object exchangeValue, object repositoryValue);
}
