using Eldeza.ParametricModeling.DataDefinition;

namespace Eldeza.ParametricModeling.PersistentCaches;

/// <summary>
/// Hands out one FASTER key per graphic, so equal graphics share one key object.
/// </summary>
internal interface IConcurrentParametricGraphicFasterKeyCache
{
    /// <summary>
    /// Returns the key made for an equal graphic before, or makes and keeps a new one.
    /// </summary>
    ParametricGraphicFasterKey GetOrCreate(ParametricGraphic key);
}
