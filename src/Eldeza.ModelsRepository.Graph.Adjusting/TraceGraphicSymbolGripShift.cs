using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

/// <summary>
/// A grip's shift, given in the world, turned into the coordinates of the element a trace symbol
/// lies on (the symbol's offsets are kept there).
/// </summary>
internal static class TraceGraphicSymbolGripShift
{
    public static SpaceVector ToInstanceCoordinates(TransformationMatrix instanceTransformation, SpaceVector shift)
    {
        Guard.ThrowIf.Argument.IsNull(instanceTransformation);

        var worldToInstance = ((TransformationMatrixStruct)instanceTransformation).Inverse();
        return worldToInstance.Transform(Position3D.Zero + shift) - worldToInstance.Transform(Position3D.Zero);
    }
}
