using System.Diagnostics.CodeAnalysis;
using Eldeza.ParametricModeling.DataDefinition;

namespace Eldeza.ParametricModeling.PersistentCaches;

/// <summary>
/// The properties of parametric graphics, kept on disk in the project's directory.
/// </summary>
internal interface IConcurrentParametricGraphicPropertiesPersistentCache
{
    /// <summary>
    /// Reads the properties stored for the graphic.
    /// </summary>
    bool TryGetValue(ParametricGraphic key, [MaybeNullWhen(false)] out ParametricGraphicProperties value);

    /// <summary>
    /// Stores the properties of the graphic, replacing any stored before.
    /// </summary>
    void Add(ParametricGraphic key, ParametricGraphicProperties value);
}
