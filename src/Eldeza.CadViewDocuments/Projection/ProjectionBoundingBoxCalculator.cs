/*
 * Computes the 2D extent of a view representation in projection space by first working out a 3D
 * bounding box and then dropping Z. Product instance representations take their own route. Other
 * representations that the auxiliary graphics filter flags contribute no box. The rest have their
 * bound box transformed by the projection matrix of their drawing view data entry. A None 3D box
 * turns into BoundingBox2D.None.
 */
using System.Collections.Generic;
using System.Threading;

using Prisarix.Common.ValueObjects.Common;

using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Projection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments.Projection;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed partial class ProjectionBoundingBoxCalculator : IProjectionBoundingBoxCalculator
{
    private readonly IConcurrentAuxiliaryGraphicsFilter _auxiliaryGraphicsFilter;

    private readonly Stack<ViewRepresentationWithWorldTransformation>
        _productInstanceTransformationsStack = new();

    public ProjectionBoundingBoxCalculator(IConcurrentAuxiliaryGraphicsFilter auxiliaryGraphicsFilter)
    {
        Guard.ThrowIf.Argument.IsNull(auxiliaryGraphicsFilter);
        _auxiliaryGraphicsFilter = auxiliaryGraphicsFilter;
    }

    public BoundingBox2D CalculateBoundingBox2D(IViewRepresentation viewRepresentation, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(viewRepresentation);
        BoundingBox3D boundBox3D = CalculateBoundBox3D(viewRepresentation, cancellationToken);
        // A None box, for example from auxiliary graphics, is passed back as BoundingBox2D.None
        // instead of being flattened.
        if (!boundBox3D.IsNone())
        {
            // Flattening keeps X and Y only. For example, a 3D box from (0,0,-5) to (10,4,5)
            // becomes the 2D box from (0,0) to (10,4).
            Position2D max = boundBox3D.Max.WithoutZCoordinate();
            Position2D min = boundBox3D.Min.WithoutZCoordinate();
            return BoundingBox2D.Create(max, min);
        }

        return BoundingBox2D.None;
    }

    private BoundingBox3D CalculateBoundBox3D(IViewRepresentation viewRepresentation, CancellationToken cancellationToken)
    {
        switch (viewRepresentation)
        {
            case ProductInstanceViewRepresentation productInstanceViewRepresentation:
                return GetProductInstanceBoundingBox3D(productInstanceViewRepresentation, cancellationToken);
            default:
                // Auxiliary graphics are left out of the extent entirely, so they never enlarge a
                // projection's bounds.
                if (_auxiliaryGraphicsFilter.IsAuxiliaryGraphicsRepresentation(viewRepresentation))
                {
                    return BoundingBox3D.None;
                }

                // The box is taken in the representation's own space and moved into projection
                // space by that view's matrix before the caller drops Z.
                BoundingBox3D boundBox3D = viewRepresentation.GetBoundBox();
                TransformationMatrixStruct projectionMatrix = GetProjectionTransformationMatrix(viewRepresentation);
                return boundBox3D.TransformBy(in projectionMatrix);
        }
    }

    private static TransformationMatrixStruct GetProjectionTransformationMatrix(IViewRepresentation viewRepresentation)
    {
        return viewRepresentation.DwgViewDataEntry.GetProjectionTransformationMatrix();
    }

    /// <summary>
    /// Pairs a view representation with a world transformation matrix. The matrix parameter is
    /// passed by readonly reference.
    /// </summary>
    private record struct ViewRepresentationWithWorldTransformation(
        IViewRepresentation ViewRepresentation,
        in TransformationMatrixStruct WorldTransformation);
}
