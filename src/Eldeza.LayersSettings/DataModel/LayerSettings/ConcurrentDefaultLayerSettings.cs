using Eldeza.ModelsRepository.BasicData.Common.Enums;

namespace Eldeza.LayersSettings.DataModel.LayerSettings;

/// <summary>
/// A layer under one name in 3D and 2D views, drawn with the model's first line type and weight
/// (continuous, thinnest), opaque and plotted.
/// </summary>
internal abstract class ConcurrentDefaultLayerSettings : IConcurrentLayerSettings
{
    protected ConcurrentDefaultLayerSettings(string name)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(name, nameof(name));

        Layer3DParameters = new LayerParameters(name, LineType.Continuous, LineWeight.LineWeight000, byte.MaxValue, true);
        Layer2DParameters = Layer3DParameters;
    }

    public LayerParameters Layer3DParameters { get; }

    public LayerParameters Layer2DParameters { get; }
}
