using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.GraphicPrimitives.DTO;

/// <summary>
/// A building storey: its label (IFC Name), its name (IFC LongName) and its extent in plan, in
/// millimetres.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class LevelDto
{
    public LevelDto(string label, string name, double minX, double minY, double maxX, double maxY)
    {
        ThrowIf.Argument.IsNull(label);
        ThrowIf.Argument.IsNull(name);

        Label = label;
        Name = name;
        MinX = minX;
        MinY = minY;
        MaxX = maxX;
        MaxY = maxY;
    }

    public string Label { get; }

    public string Name { get; }

    public double MinX { get; }

    public double MinY { get; }

    public double MaxX { get; }

    public double MaxY { get; }
}
