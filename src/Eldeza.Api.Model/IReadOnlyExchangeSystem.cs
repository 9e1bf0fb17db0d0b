using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Model;

/// <summary>
/// A system product of a built exchange model.
/// </summary>
public interface IReadOnlyExchangeSystem : IReadOnlyNewExchangeProduct
{
    /// <summary>
    /// The name of the system.
    /// </summary>
    string SystemName { get; }

    /// <summary>
    /// The color the system is highlighted with.
    /// </summary>
    Color HighlightColor { get; }
}
