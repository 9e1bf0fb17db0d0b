/*
 * Computes the two-dimensional bounding box of a view representation, with the work cancellable
 * through a token.
 */
using System.Threading;
using Prisarix.Common.ValueObjects.Common;

#pragma warning disable CS1591
namespace Eldeza.CadViewEntities.Projection;

public interface IProjectionBoundingBoxCalculator
{
    BoundingBox2D CalculateBoundingBox2D(
        IViewRepresentation viewRepresentation,
        CancellationToken cancellationToken);
}
