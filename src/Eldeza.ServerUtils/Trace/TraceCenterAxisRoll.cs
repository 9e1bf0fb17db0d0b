using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Вращение системы координат трассы вдоль центральной инерциальной (продольной) оси
/// </summary>
public readonly partial record struct TraceCenterAxisRoll
{
    private readonly Angle _rollAngle;

    /// <param name="rollAngle"> Величина угла вращения (положительный знак - вращение по часовой стрелке, отрицательный - против) </param>
    public TraceCenterAxisRoll(Angle rollAngle)
    {
        _rollAngle = rollAngle;
    }

    /// <summary>
    /// Нулевое смещение
    /// </summary>
    public static TraceCenterAxisRoll Zero => new TraceCenterAxisRoll(Angle.Zero);

    /// <summary> Применяет вращение вдоль центральной оси к геометрии и модели трассы </summary>
    public void ApplyTo(IProductInstance traceInstance, TraceGeometry segmentGeometry)
    {
        Guard.ThrowIf.Argument.IsNull(traceInstance);
        Guard.ThrowIf.Argument.IsNull(segmentGeometry);

        // Stays default when the lookup fails; the throw below keeps it from being used in that
        // state.
        ProductInstancePredefinedFamily<ISpaceGraphicModel> graphicModelFamily = default;
        if(!traceInstance
            .TryGetPredefinedFamily<ISpaceGraphicModel>(out graphicModelFamily))
        {
            throw new InvalidOperationException(
                "Trace product must contain space graphic model");
        }

        // The roll is composed in front of the current model transformation, so it is applied
        // after the placement the model already has.
        var transformationMatrix = GetTransformation(segmentGeometry) * graphicModelFamily.Facade().Transformation;
        graphicModelFamily.EditableFacade().SetProperty(s => s.Transformation, transformationMatrix);
    }

    private TransformationMatrix GetTransformation(TraceGeometry segmentGeometry)
    {
        TransformationMatrix initialMatrix = segmentGeometry.BeginConnectionPoint.Matrix;
        TransformationMatrix result = initialMatrix;
        Vector3 centerAxisDirection = segmentGeometry.GetCenterAxisDirection();

        // Conjugation by the begin connection point: the roll is done in that point's own frame
        // and then mapped back, so the begin point's position stays where it was.
        return result.RotateCoordinateSystem(centerAxisDirection, _rollAngle) * initialMatrix.Inverse();
    }
}
