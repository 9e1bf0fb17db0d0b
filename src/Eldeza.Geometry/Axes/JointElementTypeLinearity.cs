using System;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// Which joint element kinds keep a trace in one line (two connections) and which branch it.
/// </summary>
public static class JointElementTypeLinearity
{
    /// <summary>
    /// Reducers and elbows join two connections; crosses and tees branch.
    /// </summary>
    public static bool IsLinear(this JointElementType jointElementType)
    {
        return jointElementType switch
        {
            JointElementType.Reducer => true,
            JointElementType.Elbow => true,
            JointElementType.Cross => false,
            JointElementType.Tee => false,
            _ => throw new ArgumentOutOfRangeException(nameof(jointElementType), jointElementType, null)
        };
    }
}
