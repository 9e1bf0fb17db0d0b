using System;
using System.ComponentModel;
using Eldeza.CadPlatform;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.CadViewEntities.Layers;

/// <summary>
/// Extension methods for the layer name provider.
/// </summary>
public static class LayerNameProviderExtensions
{
    /// <summary>
    /// Returns a set of pre-defined CAD layer names.
    /// </summary>
    [Localizable(false)]
    private static readonly string[] DefaultCadLayerNames = { "0", "Defpoints" };

    /// <summary>
    /// Returns a set of pre-defined system layers.
    /// </summary>
    private static readonly Layer[] DefaultEldezaLayers = Enum.GetValues<Layer>();

    /// <summary>
    /// Computes and returns a constant collection of system layer names.
    /// </summary>
    /// <returns>A constant collection of system layer names.</returns>
    public static ConstantSet<string> GetSystemLayerNames(this IConcurrentLayerNameProvider layerNameProvider)
    {
        Guard.ThrowIf.Argument.IsNull(layerNameProvider);

        // The set is rebuilt on every call, so layer names the provider returns are reflected each
        // time.
        ConstantSet<string>.Builder builder = ConstantSet.CreateBuilder(
            DefaultCadLayerNames,
            StringComparer.OrdinalIgnoreCase);

        foreach (Layer layer in DefaultEldezaLayers)
        {
            const bool isPaperSpace = true;
            const bool isModelSpace = false;

            builder.Add(layerNameProvider.GetLayerName(layer, isPaperSpace));
            builder.Add(layerNameProvider.GetLayerName(layer, isModelSpace));
        }

        return builder.MoveToConstant();
    }
}
