namespace Eldeza.ServerUtils.Trace;

using System.ComponentModel;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Предоставляет методы расширения для объекта
/// <see cref="ProductInstancePredefinedFamily{TFamily}"/>, описывающего семейство точки подключения
/// создаваемого объема разделки конца с фиксированной длиной.
/// </summary>
[Localizable(isLocalizable: false)]
public static class LinearVolumeEndConnectionPointExtensions
{
    /// <summary>
    /// Значение по умолчанию для формата части выражения FORMULA, задающего сдвиг начала на
    /// расстояние, равное минимуму между длиной разделки и длиной подключаемого объема, где
    /// {0} определяет трансформацию подключаемого объема
    /// {1} определяет длину разделки
    /// {2} определяет длину подключаемого объема.
    /// </summary>
    private const string ShiftByTrimmedLength =
        " * TransformationFromMeter(Meter(0.0), Meter(0.0), Minimum({1}, {2}))";

    /// <summary>
    /// Значение по умолчанию для части выражения FORMULA, задающего поворот на 90&#176; вокруг оси z.
    /// </summary>
    private const string RotationOnHalfPiAroundZ =
        " * RotateOnHalfPiAroundZAxis()";

    /// <summary>
    /// Устанавливает формулу для свойства
    /// <see cref="ISpaceGraphicModel.Transformation">
    /// Transformation
    /// </see>, определяющего трансформацию результирующего объема.
    /// </summary>
    /// <param name="endConnectionPointTransformation">
    /// Объект, задающий описание точки подключения результирующего объема.<br/>
    /// Не может иметь значение <see langword="null"/>.
    /// </param>
    /// <param name="volume">
    /// Объект, задающий описание подключаемого объема.<br/>
    /// Не может иметь значение <see langword="null"/>.
    /// </param>
    /// <param name="endSidesExchanged">
    /// Признак, указывающий на то, что прямой (конец 1&rarr;конец 2) и обратный
    /// (конец 2&rarr;конец 1) концы подключаемого объема поменяны местами местами.
    /// </param>
    public static void SetTransformationFromVolume(
        this ProductInstancePredefinedFamily<ISpaceGraphicModel> endConnectionPointTransformation,
        ProductPredefinedFamily<ILinearVolume> volume,
        bool endSidesExchanged)
    {
        // The placeholder {0} is kept literal here so the volume's own transformation is
        // substituted later; the shift and optional rotation are appended after it, so they apply
        // in the volume's local frame.
        var formula = BuildFormula(volumeTransformationExpression: "{0}", endSidesExchanged);

        // The formula is re-evaluated from the volume's Transformation, Length and TargetLength,
        // so the shift is the smaller of the trimmed length and the connected volume's length,
        // never past its end.
        _ = endConnectionPointTransformation.EditableFacade()
                .SetFormulaValue<
                    TransformationMatrix,
                    ILinearVolume>(
                        graphicModel => graphicModel.Transformation,
                        volume.AsPresence(),
                        linearVolume =>
                            string.Format(
                                formula,
                                linearVolume.Transformation,
                                linearVolume.Length,
                                linearVolume.TargetLength));
    }

    /// <summary>
    /// Устанавливает формулу для свойства
    /// <see cref="ISpaceGraphicModel.Transformation">
    /// Transformation
    /// </see>, определяющего трансформацию результирующего объема.
    /// </summary>
    /// <param name="endConnectionPointTransformation">
    /// Объект, задающий описание точки подключения конечного конца результирующего объема.<br/>
    /// Не может иметь значение <see langword="null"/>.
    /// </param>
    /// <param name="beginConnectionPointTransformation">
    /// Объект, задающий описание точки подключения начального конца результирующего объема.<br/>
    /// Не может иметь значение <see langword="null"/>.
    /// </param>
    /// <param name="volume">
    /// Объект, задающий описание подключаемого объема.<br/>
    /// Не может иметь значение <see langword="null"/>.
    /// </param>
    /// <param name="endSidesExchanged">
    /// Признак, указывающий на то, что прямой (конец 1&rarr;конец 2) и обратный
    /// (конец 2&rarr;конец 1) концы подключаемого объема поменяны местами местами.
    /// </param>
    public static void SetTransformationFromBeginConnectionPoint(
        this ProductInstancePredefinedFamily<ISpaceGraphicModel> endConnectionPointTransformation,
        ProductInstancePredefinedFamily<ISpaceGraphicModel> beginConnectionPointTransformation,
        ProductPredefinedFamily<ILinearVolume> volume,
        bool endSidesExchanged)
    {
        // Starting from the begin point's transformation, the Pi turn about Y flips the axis so
        // the shift runs back along the volume from the other end.
        var formula = BuildFormula(
            volumeTransformationExpression: "{0} * RotateOnPiAroundYAxis()",
            endSidesExchanged);

        // Here {0} is filled from the begin point's Transformation rather than the volume's, so
        // this point follows the begin point when that one moves.
        _ = endConnectionPointTransformation.EditableFacade()
                .SetFormulaValue<
                    TransformationMatrix,
                    ISpaceGraphicModel,
                    ILinearVolume>(
                        graphicModel => graphicModel.Transformation,
                        beginConnectionPointTransformation.AsPresence(),
                        volume.AsPresence(),
                        (beginPoint, linearVolume) =>
                            string.Format(
                                formula,
                                beginPoint.Transformation,
                                linearVolume.Length,
                                linearVolume.TargetLength));
    }

    /// <summary>
    /// Order of the parts matters because matrices multiply left to right: base transformation,
    /// then shift, then the optional 90 degree turn about Z, which is added only when the ends were
    /// exchanged.
    /// </summary>
    private static string BuildFormula(string volumeTransformationExpression, bool endSidesExchanged)
    {
        // The shift part brings its own leading " * ", so the base expression must not end with an
        // operator.
        var formula = volumeTransformationExpression + ShiftByTrimmedLength;

        return
            endSidesExchanged
                ? formula + RotationOnHalfPiAroundZ
                : formula;
    }
}
