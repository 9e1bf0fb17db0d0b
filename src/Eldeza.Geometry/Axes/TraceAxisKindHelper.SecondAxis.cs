using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// The other half of <see cref="TraceAxisKindHelper"/>: the member its callers use that no file of the first commit holds.
/// </summary>
public static partial class TraceAxisKindHelper
{
    /// <summary>
    /// The trace axis position on the second connection that matches the first's: the same offset from the connection's
    /// center, read in each connection's own frame (the caller turns the second to face as the first does).
    /// </summary>
    public static Position3D GetSecondAxisPosition(
        in ConnectionPointParameters first,
        in ConnectionPointParameters second,
        Position3D firstAxisPosition)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(first.IsInitialized, nameof(first));
        Guard.ThrowIf.Argument.IsStructNotInitialized(second.IsInitialized, nameof(second));

        var offsetInFirst = first.Matrix.Inverse().Transform(in firstAxisPosition);
        return second.Matrix.Transform(offsetInFirst);
    }
}
