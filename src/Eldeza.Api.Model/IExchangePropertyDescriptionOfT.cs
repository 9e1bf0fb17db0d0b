namespace Eldeza.Api.Model;

/// <summary>
/// A property of a family whose values are of type <typeparamref name="T"/>.
/// </summary>
public interface IExchangePropertyDescription<T> : IExchangePropertyDescription
{
}
