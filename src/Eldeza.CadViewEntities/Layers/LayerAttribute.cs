using System;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.CadViewEntities.Layers;

/// <summary>
/// Represents an attribute that provides the a layer.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public sealed class LayerAttribute : Attribute
{
    /// <summary>
    /// Applied to Layer enum fields; the type links each layer to the settings object the converter
    /// picks for it.
    /// </summary>
    public LayerAttribute(Type layerSettingsType)
    {
        Guard.ThrowIf.Argument.IsNull(layerSettingsType);

        LayerSettingsType = layerSettingsType;
    }

    /// <summary>
    /// Gets the <see cref="Type"/> of the settings of the <see cref="Layer"/>.
    /// </summary>
    public Type LayerSettingsType { get; }
}
