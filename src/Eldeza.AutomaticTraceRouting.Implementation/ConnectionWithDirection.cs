/*
 * Pairs a connection point with a direction normalized on construction, passing
 * ZeroVectorStrategy.DoNothing for a zero direction.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal readonly partial struct ConnectionWithDirection
{
    public ConnectionWithDirection(IConnectionPoint connectionPoint, in Vector3 direction)
    {
        // A null connection point throws.
        Guard.ThrowIf.Argument.IsNull(connectionPoint);

        ConnectionPoint = connectionPoint;
        NormalizedDirection = direction.Normalize(ZeroVectorStrategy.DoNothing);
    }

    public IConnectionPoint ConnectionPoint { get; }
    public Vector3 NormalizedDirection { get; }
}
