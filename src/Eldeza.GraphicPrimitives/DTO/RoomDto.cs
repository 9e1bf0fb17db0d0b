using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.GraphicPrimitives.DTO;

/// <summary>
/// A room (IFC space): its number (IFC Name), name (IFC LongName), height and floor outline in the
/// room's own placement.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class RoomDto
{
    public RoomDto(string number, string name, double height, IReadOnlyList<Position3DDataTransferObject> referencePoints)
    {
        ThrowIf.Argument.IsNull(number);
        ThrowIf.Argument.IsNull(name);
        ThrowIf.Argument.IsNull(referencePoints);

        Number = number;
        Name = name;
        Height = height;
        ReferencePoints = referencePoints;
    }

    public string Number { get; }

    public string Name { get; }

    public double Height { get; }

    /// <summary>
    /// Gets the floor outline's points in order.
    /// </summary>
    public IReadOnlyList<Position3DDataTransferObject> ReferencePoints { get; }
}
