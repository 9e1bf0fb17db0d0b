using Eldeza.ModelsRepository.BasicData.Common.Enums;

namespace Eldeza.LayersSettings.DataModel;

/// <summary>
/// The name and line parameters a layer is created with in a drawing.
/// </summary>
public sealed record LayerParameters(
    string Name,
    LineType LineType,
    LineWeight LineWeight,
    byte Transparency,
    bool IsPlottable);
