/*
 * Adapts an inner CAD interop jig to the platform jig interface, converting between platform value
 * objects and raw CAD values in both directions. Each acquire method checks its arguments and
 * refuses to run once disposed. It then forwards to the inner jig, scaling any base point by
 * dwgScale. It also wraps the caller's sampler so that each drag sample is converted back before
 * the caller sees it, and converts the final out value the same way. Disposing this object
 * disposes the inner jig, which it owns.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform.Jiging;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects;
using Eldeza.CadGeometryConverters;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Scaffolding;

namespace Eldeza.CadPlatform.Implementation.Jiging;

internal sealed class Jig<T> : Disposable, Eldeza.CadPlatform.Jiging.IJig<T>
    where T : class, ICadDbEntity
{
    private readonly Prisarix.CadInterop.Jiging.IJig<T> _jig;

    internal Jig(Prisarix.CadInterop.Jiging.IJig<T> jig)
    {
        Guard.ThrowIf.Argument.IsNull(jig, nameof(jig));
        _jig = jig;
    }

    /// <inheritdoc/>
    public DragResult AcquireAngle(Prisarix.Common.InternationalSystemOfUnits.PositiveScalar dwgScale, Prisarix.Common.ValueObjects.Common.Position3D basePoint,
        DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls,
        Action<T, Prisarix.Common.ValueObjects.Common.Angle> sampler, out Prisarix.Common.ValueObjects.Common.Angle angle)
    {
        Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
        Guard.ThrowIf.Argument.IsNull(sampler, nameof(sampler));

        // Argument guards come first, so a null prompt or sampler is reported even on a disposed
        // jig.
        ThrowIfDisposed();

        // The inner jig reports angles as raw radians, and both each drag sample and the final
        // result are wrapped as Angle values, so a sample of 1.5708 reaches the sampler as an
        // Angle built from 1.5708 radians.
        var dragResult = _jig.AcquireAngle(out double angleInRadians,
            basePoint.ToCadPoint(dwgScale),
            prompt,
            cursorType,
            inputControls,
            (t, d) => sampler(t, new Prisarix.Common.ValueObjects.Common.Angle(ValueObjectsAccess.Radian.FromRadian(d))));

        angle = new Prisarix.Common.ValueObjects.Common.Angle(ValueObjectsAccess.Radian.FromRadian(angleInRadians));

        return dragResult;
    }

    /// <inheritdoc/>
    public DragResult AcquireDistance(Prisarix.Common.InternationalSystemOfUnits.PositiveScalar dwgScale, Prisarix.Common.ValueObjects.Common.Position3D basePoint,
        DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls,
        Action<T, Prisarix.Common.ValueObjects.Common.Distance> sampler, out Prisarix.Common.ValueObjects.Common.Distance distance)
    {
        Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
        Guard.ThrowIf.Argument.IsNull(sampler, nameof(sampler));

        ThrowIfDisposed();

        var dragResult = _jig.AcquireDistance(out double dWorldDistance,
            basePoint.ToCadPoint(dwgScale),
            prompt,
            cursorType,
            inputControls, (t, d) =>
            {
                // Each sampled distance is divided by the drawing scale before it becomes a
                // Distance: with dwgScale 50, a drag of 250 reaches the sampler as 5 meters.
                // CreateOrThrow runs on every sample, so anything it throws comes out of the inner
                // drag loop.
                var distanceInDwgUnits =
                    Prisarix.Common.ValueObjects.Common.Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(d / (double)dwgScale));
                sampler(t, distanceInDwgUnits);
            });

        // The final distance uses the same division as the samples, so the out value and the
        // sampled values share one unit.
        distance =
            Prisarix.Common.ValueObjects.Common.Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(dWorldDistance / (double)dwgScale));
        return dragResult;
    }

    /// <inheritdoc/>
    public DragResult AcquirePoint(CadDocumentCookie documentCookie, Prisarix.Common.InternationalSystemOfUnits.PositiveScalar dwgScale,
        DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls,
        Action<T, Prisarix.Common.ValueObjects.Common.Position3D, MonitorData> sampler, out Prisarix.Common.ValueObjects.Common.Position3D point, out MonitorData monitorData)
    {
        Guard.ThrowIf.Argument.IsNull(documentCookie, nameof(documentCookie));
        Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
        Guard.ThrowIf.Argument.IsNull(sampler, nameof(sampler));

        ThrowIfDisposed();

        // Computed once per call rather than per drag sample; for dwgScale 4, the point
        // conversions receive 0.25.
        var reverseDwgScale = 1.0 / (double)dwgScale;

        // This overload passes no base point, unlike the one below, and monitorData comes straight
        // from the inner jig without conversion.
        var dragResult = _jig.AcquirePoint(out var cadPoint,
            out monitorData, documentCookie, prompt, cursorType, inputControls,
           (entity, a, e) => sampler(entity, a.ToPoint(reverseDwgScale), e));
        point = cadPoint.ToPoint(reverseDwgScale);
        return dragResult;
    }

    /// <inheritdoc/>
    public DragResult AcquirePoint(CadDocumentCookie documentCookie, Prisarix.Common.InternationalSystemOfUnits.PositiveScalar dwgScale, Prisarix.Common.ValueObjects.Common.Position3D basePoint,
        DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls,
        Action<T, Prisarix.Common.ValueObjects.Common.Position3D, MonitorData> sampler, out Prisarix.Common.ValueObjects.Common.Position3D point, out MonitorData monitorData)
    {
        Guard.ThrowIf.Argument.IsNull(documentCookie, nameof(documentCookie));
        Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
        Guard.ThrowIf.Argument.IsNull(sampler, nameof(sampler));

        ThrowIfDisposed();

        var reverseDwgScale = 1.0 / (double)dwgScale;

        var dragResult = _jig.AcquirePoint(out var cadPoint, out monitorData, documentCookie,
            basePoint.ToCadPoint(dwgScale),
            prompt,
            cursorType,
            inputControls,
           (entity, a, e) => sampler(entity, a.ToPoint(reverseDwgScale), e));
        // The picked point is converted back with the reciprocal scale, just as each sampled point
        // is.
        point = cadPoint.ToPoint(reverseDwgScale);
        return dragResult;
    }

    /// <inheritdoc/>
    public ObjectId Append()
    {
        ThrowIfDisposed();

        // The ObjectId from the inner jig is returned unchanged.
        return _jig.Append();
    }

    protected override void FreeManagedResources()
    {
        // Disposes the inner jig, so no other holder should keep using it after this wrapper is
        // disposed.
        _jig.Dispose();
    }
}
