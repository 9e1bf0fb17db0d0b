using System.Diagnostics.CodeAnalysis;
using Eldeza.Projection;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

public abstract partial class GiGeometryWithZAxisProjection : IGiGeometryWithZAxisProjection
{
    /// <summary>
    /// The model transforms pushed here stay on this class's stack (the drawn geometry gets them
    /// with the projection); the model stands in the world as the inner geometry's model times them.
    /// </summary>
    public TransformationMatrixStruct GetModelToWorldTransform()
    {
        return (TransformationMatrix)_geometry.GetModelToWorldTransform() * CurrentTransformationMatrix;
    }

    /// <summary>
    /// As the host's model transforms: the pushed matrix applies within the current one.
    /// </summary>
    public void PushModelTransform(in TransformationMatrixStruct matrix)
    {
        _matricesStack.Push((TransformationMatrix)CurrentTransformationMatrix * matrix);
    }

    /// <summary>
    /// The current model transform turned by the view's camera.
    /// </summary>
    private TransformationMatrixStruct CalculateCurrentCameraTransformation()
    {
        return (TransformationMatrix)_cameraTransformation * CurrentTransformationMatrix;
    }

    /// <summary>
    /// The current model transform turned by the camera and laid onto the Z plane.
    /// </summary>
    private TransformationMatrixStruct CalculateProjectionToZPlaneTransformation()
    {
        return (TransformationMatrix)ZAxisProjection.Transformation * CalculateCurrentCameraTransformation();
    }

    /// <summary>
    /// The top instance's projection built in advance, when there is one at least as fine as the
    /// scene asks (a smaller precision range is finer).
    /// </summary>
    private bool TryGetAvailablePrebuiltProjection(
        [MaybeNullWhen(false)] out ConstantDictionary<TransformedMesh, ConstantList<Polyline3D>> prebuiltProjection)
    {
        if (_topInstanceProjectionWithPrecision is { IsValid: true } projectionWithPrecision
            && projectionWithPrecision.Precision.CompareTo(_scenePrecision) <= 0)
        {
            prebuiltProjection = projectionWithPrecision.Projection;
            return true;
        }

        prebuiltProjection = default;
        return false;
    }
}
