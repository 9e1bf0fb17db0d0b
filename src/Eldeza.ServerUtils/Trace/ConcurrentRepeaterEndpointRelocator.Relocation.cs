using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace
{
    /// <summary>
    /// The relocation itself: the endpoint moved along the repeater's axis to the nearest surface incut point of the
    /// repeater, short of it by the preserved distance, its direction and profile kept.
    /// </summary>
    internal sealed partial class ConcurrentRepeaterEndpointRelocator
    {
        /// <summary>
        /// Moves the endpoint along its own axis, inwards (against its direction), by its distance to the nearest surface
        /// incut point less <paramref name="preservedDistanceToBoundary"/>; a repeater without incut points leaves the
        /// endpoint where it is.
        /// </summary>
        private static ConnectionPointParameters RelocateAlongAxisToNearestBoundary(
            in ConnectionPointParameters repeaterEndpoint,
            IReadOnlyProductInstance repeaterInstance,
            TraceGeometry repeaterGeometry,
            Distance preservedDistanceToBoundary
        )
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(repeaterEndpoint.IsInitialized, nameof(repeaterEndpoint));
            Guard.ThrowIf.Argument.IsNull(repeaterInstance, nameof(repeaterInstance));
            Guard.ThrowIf.Argument.IsNull(repeaterGeometry, nameof(repeaterGeometry));
            ThrowIfConnectionPointIsNotEndpoint(in repeaterEndpoint, repeaterGeometry);

            var position = repeaterEndpoint.Position;
            var distanceToBoundary = FindDistanceToNearestSurfaceIncutPoint(in position, repeaterInstance);
            if (distanceToBoundary == null)
                return repeaterEndpoint;

            var shift = ValueObjectsAccess.Meter.ValueInMeter(distanceToBoundary.Value.Meter)
                - ValueObjectsAccess.Meter.ValueInMeter(preservedDistanceToBoundary.Meter);
            var inwards = -repeaterEndpoint.Direction;
            var offset = new SpaceVector(ValueObjectsAccess.Meter.FromMeter(inwards.X * shift),
                ValueObjectsAccess.Meter.FromMeter(inwards.Y * shift),
                ValueObjectsAccess.Meter.FromMeter(inwards.Z * shift));
            return repeaterEndpoint.ChangeTranslation(position + offset);
        }
    }
}
