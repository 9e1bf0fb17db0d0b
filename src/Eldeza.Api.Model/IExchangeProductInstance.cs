using Eldeza.Api.Model.Identifiers;

namespace Eldeza.Api.Model;

/// <summary>
/// An instance of a new product inside another product: its level, system and property values.
/// </summary>
public interface IExchangeProductInstance : IExchangePropertyContainer, IReadOnlyExchangeProductInstance
{
    /// <summary>
    /// The product instanced.
    /// </summary>
    new INewExchangeProduct Product { get; }

    /// <summary>
    /// The level the instance stands on.
    /// </summary>
    new EldezaInstanceRef Level { get; set; }

    /// <summary>
    /// The system the instance belongs to.
    /// </summary>
    new IExchangeSystem System { get; set; }

    /// <summary>
    /// The read-only view of this instance.
    /// </summary>
    new IReadOnlyExchangeProductInstance AsReadOnly();
}
