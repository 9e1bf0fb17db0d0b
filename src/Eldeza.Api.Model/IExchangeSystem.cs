using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Model;

/// <summary>
/// A new system product: instances name it as their system.
/// </summary>
public interface IExchangeSystem : INewExchangeProduct, IReadOnlyExchangeSystem
{
    /// <summary>
    /// The name of the system.
    /// </summary>
    new string SystemName { get; set; }

    /// <summary>
    /// The color the system is highlighted with.
    /// </summary>
    new Color HighlightColor { get; set; }

    /// <summary>
    /// The read-only view of this system.
    /// </summary>
    new IReadOnlyExchangeSystem AsReadOnly();
}
