using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

/// <summary>
/// The other half of <see cref="ConnectionPointsHelper"/>: the member Eldeza.ServerUtils's trace services call that no file of the
/// first commit holds.
/// </summary>
public static partial class ConnectionPointsHelper
{
    /// <summary>
    /// The two connection points are joined: equal geometry, one position, facing each other, and, unless the second
    /// may be turned about its axis to meet the first, the second's side axis (seen facing the first) turned from the
    /// first's by an angle the first may be turned by.
    /// </summary>
    public static bool ArePointsConnected(in ConnectionPointParameters first, in ConnectionPointParameters second,
        bool canRotateSecond = false)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(first.IsInitialized, nameof(first));
        Guard.ThrowIf.Argument.IsStructNotInitialized(second.IsInitialized, nameof(second));

        if (!first.GeometryEquals(second)
            || !first.Position.Equals(second.Position, Meter.Epsilon)
            || !first.Direction.IsCodirectional(-second.Direction, 1e-5))
        {
            return false;
        }

        if (canRotateSecond)
        {
            return true;
        }

        var availableAngles = first.GetAvailableAngles(second);
        return availableAngles is null
            || IsTurnAvailable(availableAngles.Value, first.Matrix.XAxis, -second.Matrix.XAxis, first.Direction);
    }
}
