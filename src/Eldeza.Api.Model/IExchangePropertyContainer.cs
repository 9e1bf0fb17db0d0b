namespace Eldeza.Api.Model;

/// <summary>
/// Holds key property values (those a product is identified by) and other property values.
/// </summary>
public interface IExchangePropertyContainer : IReadOnlyExchangePropertyContainer
{
    /// <summary>
    /// The values the owner is identified by.
    /// </summary>
    new IExchangePropertyValues KeyProperties { get; }

    /// <summary>
    /// The other values.
    /// </summary>
    new IExchangePropertyValues Properties { get; }

    /// <summary>
    /// The read-only view of this container.
    /// </summary>
    IReadOnlyExchangePropertyContainer AsReadOnly();
}
