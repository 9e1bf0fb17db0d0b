namespace Eldeza.CadViewDocuments.Projection.GraphicPartsCollector;

using Prisarix.Common.ValueObjects.Common;

internal sealed partial class CollectProjectionGraphicPartsGiWorldGeometry
{
    /// <summary>
    /// The pushed model transforms followed by the top instance's camera transform; kept until the
    /// stack or the camera changes.
    /// </summary>
    private TransformationMatrixStruct CurrentCameraTransformation =>
        _cachedCurrentCameraTransformation ??= (TransformationMatrix)_cameraTransformation * CurrentTransform;

    /// <summary>
    /// Pushes a model transform nested in the current one.
    /// </summary>
    public void PushModelTransform(in TransformationMatrixStruct matrix)
    {
        _transformations.Push((TransformationMatrix)CurrentTransform * matrix);
        _cachedCurrentCameraTransformation = null;
    }
}
