using Eldeza.Api.Model.Identifiers;

namespace Eldeza.Api.Model;

/// <summary>
/// An instance of a product in a built exchange model.
/// </summary>
public interface IReadOnlyExchangeProductInstance : IReadOnlyExchangePropertyContainer
{
    /// <summary>
    /// The product instanced.
    /// </summary>
    IReadOnlyNewExchangeProduct Product { get; }

    /// <summary>
    /// The level the instance stands on, or null.
    /// </summary>
    EldezaInstanceRef Level { get; }

    /// <summary>
    /// The system the instance belongs to, or null.
    /// </summary>
    IReadOnlyExchangeSystem System { get; }
}
