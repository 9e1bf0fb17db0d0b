using System.Threading;
using Eldeza.CadViewEntities;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Projection;

internal sealed partial class ProjectionBoundingBoxCalculator
{
    /// <summary>
    /// A product instance's box in drawing coordinates: the union of its visible nested representations' boxes, each
    /// moved by the world transformation of the instance holding it (the view's projection matrix, then the
    /// transformations of the instances down to it); auxiliary graphics add nothing.
    /// </summary>
    private BoundingBox3D GetProductInstanceBoundingBox3D(ProductInstanceViewRepresentation productInstance, CancellationToken cancellationToken)
    {
        _productInstanceTransformationsStack.Clear();
        _productInstanceTransformationsStack.Push(new ViewRepresentationWithWorldTransformation(productInstance,
            (TransformationMatrix)GetProjectionTransformationMatrix(productInstance) * productInstance.Transformation));

        var result = BoundingBox3D.None;
        while (_productInstanceTransformationsStack.TryPop(out var item))
        {
            cancellationToken.ThrowIfCancellationRequested();
            var worldTransformation = item.WorldTransformation;
            if (item.ViewRepresentation is not ProductInstanceViewRepresentation instance)
            {
                result = result.AddBoundingBox(item.ViewRepresentation.GetBoundBox().TransformBy(in worldTransformation));
                continue;
            }

            // The enumeration holds the instance's snapshot of representations and releases it when it ends.
            foreach (var nested in instance.GetVisibleNestedViewRepresentations())
            {
                if (nested is ProductInstanceViewRepresentation nestedInstance)
                {
                    _productInstanceTransformationsStack.Push(new ViewRepresentationWithWorldTransformation(nestedInstance,
                        (TransformationMatrix)worldTransformation * nestedInstance.Transformation));
                }
                else if (!_auxiliaryGraphicsFilter.IsAuxiliaryGraphicsRepresentation(nested))
                {
                    _productInstanceTransformationsStack.Push(new ViewRepresentationWithWorldTransformation(nested, worldTransformation));
                }
            }
        }

        return result;
    }
}
