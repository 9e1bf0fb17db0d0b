using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData.Grips;

/// <summary>
/// The grip points of one object, in the order its grip provider gives them; a grip is known by its index.
/// </summary>
public sealed class GripGroup
{
    public GripGroup(IReadOnlyList<Position3D> gripPositions)
    {
        Guard.ThrowIf.Argument.IsNull(gripPositions, "gripPositions");
        GripPositions = gripPositions;
    }

    /// <summary>
    /// The grips' positions.
    /// </summary>
    public IReadOnlyList<Position3D> GripPositions { get; }
}
