using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.GripsCalculators;

/// <summary>
/// Grips of a space connection point's outline and the parameters a moved grip gives.
/// Grip 0 is the connection's origin; grips 1 and on are the outline's grips in
/// <see cref="GetCornerGrips"/> order.
/// </summary>
public interface ISpaceConnectionCalculator
{
    /// <summary>
    /// The outline's grips of <paramref name="parameters"/>, placed by its matrix.
    /// </summary>
    IEnumerable<Position3D> GetCornerGrips(ConnectionPointParameters parameters);

    /// <summary>
    /// The parameters the connection takes when grip <paramref name="gripIndex"/> is moved by
    /// <paramref name="shift"/> (in the frame the parameters' matrix is given in): the origin grip
    /// moves the connection; an outline grip resizes it while the opposite grip stays. False when
    /// the grip is not one of the connection's or the outline would lose its size.
    /// </summary>
    bool TryGetParameters(ConnectionPointParameters parameters, int gripIndex, SpaceVector shift, out ConnectionPointParameters newParameters);
}
