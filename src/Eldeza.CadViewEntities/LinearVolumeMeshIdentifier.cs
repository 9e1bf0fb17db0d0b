using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Representes primitives from which we create linear volume mesh
/// </summary>
public readonly record struct LinearVolumeMeshIdentifier
{
    /// <summary>
    /// The record struct's generated equality compares every property below, which makes this type
    /// usable as the cache key.
    /// </summary>
    public PipeProfileType InProfile { get; }

    public PipeProfileType OutProfile { get; }

    public Length InWidth { get; }

    public Length InHeight { get; }

    public Length OutWidth { get; }

    public Length OutHeight { get; }

    public TransformationMatrixStruct InProfileTransformation { get; }

    public TransformationMatrixStruct OutProfileTransformation { get; }

    /// <param name="inProfile">in profile of linear volume</param>
    /// <param name="outProfile">out profile of linear volume</param>
    /// <param name="inWidth">width of LV  in point</param>
    /// <param name="inHeight">height of LV  in point</param>
    /// <param name="outWidth">width of LV  out point</param>
    /// <param name="outHeight">height of LV  out point</param>
    /// <param name="inProfileTransformation">Transformation matrix in point</param>
    /// <param name="outProfileTransformation">Transformation matrix out point (only translation is used)</param>
    public LinearVolumeMeshIdentifier(PipeProfileType inProfile,
        PipeProfileType outProfile,
        Length inWidth,
        Length inHeight,
        Length outWidth,
        Length outHeight,
        in TransformationMatrixStruct inProfileTransformation,
        in TransformationMatrixStruct outProfileTransformation)
    {
        // The guards run before any assignment, so a null length throws before any field is set.
        Guard.ThrowIf.Argument.IsNull(outHeight, nameof(outHeight));
        Guard.ThrowIf.Argument.IsNull(outWidth, nameof(outWidth));
        Guard.ThrowIf.Argument.IsNull(inHeight, nameof(inHeight));
        Guard.ThrowIf.Argument.IsNull(inWidth, nameof(inWidth));
        InProfile                = inProfile;
        OutProfile                = outProfile;
        InWidth                = inWidth;
        InHeight               = inHeight;
        OutWidth               = outWidth;
        OutHeight              = outHeight;
        InProfileTransformation                = inProfileTransformation;
        // Only the translation of the out transformation is kept, and its axes are taken from the
        // in transformation. Two identifiers whose out rotations differ therefore compare equal
        // and share one cached mesh.
        OutProfileTransformation               = new TransformationMatrixStruct(outProfileTransformation.Translation, inProfileTransformation.XAxis(), inProfileTransformation.YAxis(), inProfileTransformation.ZAxis());
    }

   
}
