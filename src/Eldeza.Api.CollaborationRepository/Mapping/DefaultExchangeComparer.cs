/*
 * Compares values of any type with EqualityComparer<T>.Default, the type's own equality.
 */
namespace Eldeza.Api.CollaborationRepository.Mapping;

internal sealed class DefaultExchangeComparer<T> : ValueEqualityExchangeComparer<T>
{
    public DefaultExchangeComparer()
        : base(EqualityComparer<T>.Default)
    {
    }
}
