/*
 * Base for the exchange comparers: both entry points reject null arguments and then hand typed
 * values to EqualCore, which each subclass implements.
 */
using System.ComponentModel;
using Prisarix.Common;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal abstract class ExchangeValueComparerBase<T> : IExchangeValueComparer<T>
{
    public Type ValueType => typeof(T);

    /// <summary>
    /// Lets callers holding only object values use a typed comparer; a value that is not a T throws
    /// InvalidOperationException naming the comparer's type and the value's actual type.
    /// </summary>
    public bool Equal(object exchangeValue, object repositoryValue)
    {
        Guard.ThrowIf.Argument.IsNull(exchangeValue, nameof(exchangeValue));
        Guard.ThrowIf.Argument.IsNull(repositoryValue, nameof(repositoryValue));

        if (exchangeValue is not T typedExchangeValue)
        {
            throw new InvalidOperationException(TypeMismatchMessage(nameof(exchangeValue), exchangeValue));
        }

        if (repositoryValue is not T typedRepositoryValue)
        {
            throw new InvalidOperationException(TypeMismatchMessage(nameof(repositoryValue), repositoryValue));
        }

        return EqualCore(typedExchangeValue, typedRepositoryValue);
    }

    public bool Equal(T exchangeValue, T repositoryValue)
    {
        Guard.ThrowIf.Argument.IsNull(exchangeValue, nameof(exchangeValue));
        Guard.ThrowIf.Argument.IsNull(repositoryValue, nameof(repositoryValue));

        return EqualCore(exchangeValue, repositoryValue);
    }

    /// <summary>
    /// Overrides receive non-null values, because both public overloads guard before calling it.
    /// </summary>
    protected abstract bool EqualCore(T exchangeValue, T repositoryValue);

    [Localizable(false)]
    private static string TypeMismatchMessage(string parameterName, object value)
    {
        return $"Exchange comparer for {typeof(T)} got {parameterName} of type {value.GetType()}.";
    }
}
