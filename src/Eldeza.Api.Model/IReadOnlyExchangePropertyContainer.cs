namespace Eldeza.Api.Model;

/// <summary>
/// Read-only key property values and other property values.
/// </summary>
public interface IReadOnlyExchangePropertyContainer
{
    /// <summary>
    /// The values the owner is identified by.
    /// </summary>
    IReadOnlyExchangePropertyValues KeyProperties { get; }

    /// <summary>
    /// The other values.
    /// </summary>
    IReadOnlyExchangePropertyValues Properties { get; }
}
