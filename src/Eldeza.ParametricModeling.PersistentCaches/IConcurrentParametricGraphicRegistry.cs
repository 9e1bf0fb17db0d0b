using Eldeza.ParametricModeling.DataDefinition;

namespace Eldeza.ParametricModeling.PersistentCaches;

/// <summary>
/// Knows which graphic each restored parametric part was made from.
/// </summary>
public interface IConcurrentParametricGraphicRegistry
{
    /// <summary>
    /// Records the graphic the part was restored from.
    /// </summary>
    void RegisterParametricGraphicById(Guid partId, ParametricGraphic graphic);
}
