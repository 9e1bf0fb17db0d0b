/*
 * Treats a trace as a box: cross-section sizes, a length along local Z, a profile and a placement
 * matrix. The two factory methods fill it from either a symmetrical linear volume or a trace
 * geometry. The bounding-box methods build the box in local coordinates and then move it by
 * Transformation. Equality compares all five fields exactly.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// Параметры 3D трассы
/// </summary>
public readonly partial struct TraceParameters : IEquatable<TraceParameters>
{
    /// <summary>
    /// Kept as Distance and converted to meters only when the box is built.
    /// </summary>
    private readonly Distance _length;
    public readonly Length XSize;
    public readonly Length YSize;
    public readonly PipeProfileType Profile;
    public readonly TransformationMatrixStruct Transformation;

    private TraceParameters(Length xSize, Length ySize, Distance length, PipeProfileType profile, in TransformationMatrixStruct transformation)
    {
        _length = length;
        XSize = xSize;
        YSize = ySize;
        Profile = profile;
        Transformation = transformation;
    }


    /// <summary>
    /// Возвращает ограничивающий прямоугольник трассы без трансформации
    /// </summary>
    /// <returns></returns>
    public BoundingBox3D GetBoundingBoxWithoutTransformation()
    {
        // The local box is centred on X and Y and runs from zero to the length on Z. For example,
        // XSize 0.4, YSize 0.2 and length 3 give min (-0.2, -0.1, 0) and max (0.2, 0.1, 3).
        var halfXSize = XSize / 2;
        var halfYSize = YSize / 2;
        var length = _length.Meter;

        var minPoint = new Position3D(-halfXSize, -halfYSize, Meter.Zero);
        var maxPoint = new Position3D(halfXSize, halfYSize, length);

        // The constructor takes the max point first and the min point second.
        return new BoundingBox3D(in maxPoint, in minPoint);
    }

    /// <summary>
    /// Возвращает ограничивающий прямоугольник трассы с трансформацией
    /// </summary>
    /// <returns></returns>
    public BoundingBox3D GetTransformedBoundingBox() => GetBoundingBoxWithoutTransformation().TransformBy(Transformation);

    /// <summary>
    /// Создает параметры 3D трассы из линейного объема
    /// </summary>
    /// <param name="linearVolume">Линейный объем</param>
    /// <param name="instanceWithLinearVolumeTransformation">Матрица трансформация экземпляра линейного объема</param>
    /// <returns>Параметры 3D трассы</returns>
    /// <exception cref="ArgumentNullException"><paramref name="linearVolume"/> - null.</exception>
    /// <exception cref="InvalidOperationException">Линейный объем не симметричен. </exception>
    public static TraceParameters CreateFromLinearVolume(ILinearVolume linearVolume,
        in TransformationMatrixStruct instanceWithLinearVolumeTransformation)
    {
        Guard.ThrowIf.Argument.IsNull(linearVolume);
        // A volume that is not symmetrical fails this precondition and throws before any field is
        // read.
        Guard.ThrowIf.Precondition.Failed(linearVolume.IsSymmetrical(), "Linear volume is not symmetrical");

        var height = linearVolume.InHeight;
        var width = linearVolume.InWidth;
        var length = linearVolume.GetActualLength();
        var profile = linearVolume.InProfile;
        // Combines the instance matrix with the volume's own placement matrix, so the result
        // places the volume in the instance's coordinates.
        var transformation =
            (TransformationMatrixStruct)(instanceWithLinearVolumeTransformation*((ISpaceDrawable)linearVolume).Transformation);

        // Height is passed as xSize and width as ySize, so XSize holds the height and YSize the
        // width.
        return new TraceParameters(height, width, length, profile, in transformation);
    }

    /// <summary>
    /// Создает параметры 3D трассы из описания экземпляра
    /// </summary>
    /// <param name="traceGeometry">геометрия описания экземпляра</param>
    /// <returns>Параметры 3D трассы</returns>
    /// <exception cref="ArgumentNullException"><paramref name="traceGeometry"/> - null.</exception>
    public static TraceParameters CreateFromProductDescription(TraceGeometry traceGeometry)
    {
        Guard.ThrowIf.Argument.IsNull(traceGeometry);
        
        var begin = traceGeometry.BeginConnectionPoint;
        var end = traceGeometry.EndConnectionPoint;
        var height = traceGeometry.SurfaceHeight;
        var width = traceGeometry.SurfaceWidth;
        var length = traceGeometry.GetTraceLength();
        // The profile comes from the begin connection point only.
        var profile = begin.Profile;

        // The rotation axes come from the end connection point. The translation is then replaced
        // by the begin position, so the local origin, where Z is zero, sits at the trace start.
        var matrix = (TransformationMatrixStruct)end.Matrix;
        var position = begin.Position;

        // ReSharper disable once UnnecessaryCast
        var transformation = (TransformationMatrixStruct)matrix.WithTranslation(in position);

        return new TraceParameters(height, width, length, profile, in transformation);
    }

    /// <summary>
    /// Compares all fields exactly, with no epsilon, so values that differ only by rounding are
    /// unequal.
    /// </summary>
    public bool Equals(TraceParameters other) =>
        _length.Equals(other._length) && XSize.Equals(other.XSize) && YSize.Equals(other.YSize) && Profile == other.Profile &&
        Transformation.Equals(other.Transformation);

    public override bool Equals(object obj) => obj is TraceParameters other && Equals(other);

    /// <summary>
    /// Hashes the same five fields that Equals compares, so equal values get equal hashes.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(_length, XSize, YSize, (int)Profile, Transformation);

    public static bool operator ==(TraceParameters left, TraceParameters right) => left.Equals(right);

    public static bool operator !=(TraceParameters left, TraceParameters right) => !left.Equals(right);
}
