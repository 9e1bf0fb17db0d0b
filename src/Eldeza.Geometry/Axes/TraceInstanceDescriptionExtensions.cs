using Eldeza.ModelsRepository.BasicData;
using Eldeza.Mesh;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// Методы расширения, которые могут применяться для <see cref="TraceInstanceDescription"/>.
/// </summary>
public static class TraceInstanceDescriptionExtensions
{
    /// <summary>
    /// Получает координату конструктивной оси для точки оси трассы.
    /// </summary>
    /// <param name="traceDescription">Описание экземпляра трассы.</param>
    /// <param name="targetConnection">Параметры точки соединения, для которой необходимо найти конструктивную ось.</param>
    /// <returns>Координату конструктивной оси или <b>null</b>, если указанная точка не находится на оси трассы.</returns>
    public static Position3D? GetStructureAxisPosition(this TraceInstanceDescription traceDescription,
        in ConnectionPointParameters targetConnection)
    {
        Guard.ThrowIf.Argument.IsNull(traceDescription);
        Guard.ThrowIf.Argument.IsStructNotInitialized(targetConnection.IsInitialized, nameof(targetConnection));

        // Nested traces never yield a structure axis position.
        if (traceDescription.NestedTrace)
        {
            return null;
        }

        var geometry = traceDescription.Geometry;
        var targetConnectionPosition = targetConnection.Position;
        var startPosition = geometry.BeginConnectionPoint.Position;

        // Endpoint matching uses the Meter.Epsilon tolerance. Begin is tested first, so if both
        // connection points coincide, BeginAxis is returned.
        if (targetConnectionPosition.Equals(startPosition, Meter.Epsilon))
        {
            return geometry.BeginAxis;
        }

        var endPosition = geometry.EndConnectionPoint.Position;

        if (targetConnectionPosition.Equals(endPosition, Meter.Epsilon))
        {
            return geometry.EndAxis;
        }

        // принадлежность точки отрезку проверяется по точкам соединения геометрии трассы,
        // а ближайшая точка ищется на конструктивной оси
        if (targetConnectionPosition.IsOnSegmentLine(startPosition, endPosition))
        {
            var beginAxis = geometry.BeginAxis;
            var endAxis = geometry.EndAxis;

            // This is reached only for points strictly between the connection points that match
            // neither end within tolerance.
            return targetConnectionPosition.NearestPointAtLine(beginAxis, endAxis);
        }

        // Points off the segment between the connection points yield null.
        return null;
    }

    /// <summary>
    /// Получает параметры точки присоединения, которые будут использоваться для последующего вычисления
    /// координаты конструктивной оси трассы.
    /// </summary>
    /// <param name="traceDescription">Описание экземпляра трассы.</param>
    /// <param name="targetConnectionPoint">Параметры точки соединения.</param>
    /// <returns>Параметры точки соединения, которые будут использваться для вычисления координаты конструктивной оси.</returns>
    public static ConnectionPointParameters GetConnectionPointToFindTraceAxisPosition(
        this TraceInstanceDescription traceDescription, in ConnectionPointParameters targetConnectionPoint)
    {
        Guard.ThrowIf.Argument.IsNull(traceDescription);
        Guard.ThrowIf.Argument.IsStructNotInitialized(targetConnectionPoint.IsInitialized, nameof(targetConnectionPoint));

        return traceDescription.Geometry.GetConnectionPointToFindTraceAxisPosition(in targetConnectionPoint);
    }

    /// <summary>
    /// A target off the segment between the trace's connection points is returned as is. Otherwise
    /// a new point is built that keeps the target position but takes its orientation from the
    /// trace.
    /// </summary>
    public static ConnectionPointParameters GetConnectionPointToFindTraceAxisPosition(this TraceGeometry traceGeometry,
        in ConnectionPointParameters targetConnectionPoint)
    {
        Guard.ThrowIf.Argument.IsNull(traceGeometry);
        Guard.ThrowIf.Argument.IsStructNotInitialized(targetConnectionPoint.IsInitialized, nameof(targetConnectionPoint));

        var targetPosition = targetConnectionPoint.Position;
        var beginPosition = traceGeometry.BeginConnectionPoint.Position;
        var endPosition = traceGeometry.EndConnectionPoint.Position;

        if (!targetPosition.IsOnSegmentLine(beginPosition, endPosition))
        {
            return targetConnectionPoint;
        }

        // The orientation comes from the begin connection point, not the target, so the returned
        // axes follow the trace direction.
        var xAxis = traceGeometry.BeginConnectionPoint.Matrix.XAxis;
        var yAxis = traceGeometry.BeginConnectionPoint.Matrix.YAxis;
        var zAxis = traceGeometry.BeginConnectionPoint.Matrix.ZAxis;
        var matrixWithTransferPoint = new TransformationMatrix(in targetPosition, xAxis, yAxis, zAxis);

        // Profile, sizes and slot count are copied from the target; only the matrix changes.
        return new ConnectionPointParameters(matrixWithTransferPoint, targetConnectionPoint.Profile,
            targetConnectionPoint.Width,
            targetConnectionPoint.Height, targetConnectionPoint.AlignmentSlotCount);
    }

    /// <summary>
    /// Проверяет, лежит ли указанная точка на поверхности трассы.
    /// </summary>
    /// <param name="traceDescription">Описание экземпляра трассы.</param>
    /// <param name="targetPoint">Координаты точки, в которую необходимо проверить на нахождение на поверхности трассы.</param>
    /// <returns><b>true</b>, если заданная точки лежит на поверхности трассы, <b>false</b> - в противном случае.</returns>
    public static bool ContainsPointOnSurface(this TraceInstanceDescription traceDescription,
        in Position3D targetPoint)
    {
        Guard.ThrowIf.Argument.IsNull(traceDescription);

        // Parameters are rebuilt from the geometry on every call, with nothing cached between
        // calls.
        var paramsFromTrace = TraceParameters.CreateFromProductDescription(traceDescription.Geometry);

        return PositionOnTraceSurfaceHelper.ContainsPointOnSurface(in paramsFromTrace, in targetPoint);
    }


    /// <summary>
    /// Определяет вектор нормали к трассе в заданной точке на поверхности трассы.
    /// </summary>
    /// <param name="traceDescription">Описание экземпляра трассы.</param>
    /// <param name="surfacePoint">Координаты Точки на поверхности трассы, в которой необходимо определить нормаль.</param>
    /// <param name="normal">Вектор нормали.</param>
    /// <returns><b>true</b>, если заданная точка лежит на поверхности трассы и нормаль к трассе найдена, <b>false</b> - в противном случае.</returns>
    public static bool TryGetNormalAtSurfacePoint(this TraceInstanceDescription traceDescription, in Position3D surfacePoint,
        out Vector3 normal)
    {
        Guard.ThrowIf.Argument.IsNull(traceDescription);

        // The parameters are rebuilt per call, the same way as in ContainsPointOnSurface.
        var paramsFromTrace = TraceParameters.CreateFromProductDescription(traceDescription.Geometry);

        return PositionOnTraceSurfaceHelper.TryGetNormalAtSurfacePoint(in paramsFromTrace, in surfacePoint, out normal);
    }
}
