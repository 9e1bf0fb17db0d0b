/*
 * Returns the comparer for a given value type.
 */
namespace Eldeza.Api.CollaborationRepository.Mapping;

internal interface IExchangeValueComparerProvider
{
    IExchangeValueComparer GetComparer(Type valueType);
}
