/*
 * Wraps a Prisarix IJig<T> into this namespace's IJig<T>, whose entity type is limited to classes
 * implementing ICadDbEntity. The wrapped jig acquires an angle, a distance or a point, taking a
 * drawing scale, a prompt, a cursor type and input controls each time, and then offers Append.
 * Each Acquire method returns a DragResult, reports the value through an out parameter and takes a
 * sampler callback typed on the jig entity T and that value.
 */
using System;
using JetBrains.Annotations;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects;

namespace Eldeza.CadPlatform.Jiging
{
    [PublicAPI]
    public interface IJigWrapper
    {
        IJig<T> Wrap<T>(Prisarix.CadInterop.Jiging.IJig<T> jig)
            where T : class, ICadDbEntity;
    }

    [PublicAPI]
    public interface IJig<out T> : IDisposable
        where T : class, ICadDbEntity
    {
        /// <summary>
        /// Angle and distance acquisition both need a basePoint but no document cookie.
        /// </summary>
        DragResult AcquireAngle(Prisarix.Common.InternationalSystemOfUnits.PositiveScalar dwgScale,
            Prisarix.Common.ValueObjects.Common.Position3D basePoint, DragPrompt prompt,
            JigCursorType cursorType, UserInputControls inputControls,
            Action<T, Prisarix.Common.ValueObjects.Common.Angle> sampler,
            out Prisarix.Common.ValueObjects.Common.Angle angle);

        DragResult AcquireDistance(Prisarix.Common.InternationalSystemOfUnits.PositiveScalar dwgScale,
            Prisarix.Common.ValueObjects.Common.Position3D basePoint, DragPrompt prompt,
            JigCursorType cursorType, UserInputControls inputControls,
            Action<T, Prisarix.Common.ValueObjects.Common.Distance> sampler,
            out Prisarix.Common.ValueObjects.Common.Distance distance);

        DragResult AcquirePoint(Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentCookie,
            Prisarix.Common.InternationalSystemOfUnits.PositiveScalar dwgScale, DragPrompt prompt,
            JigCursorType cursorType, UserInputControls inputControls,
            Action<T, Prisarix.Common.ValueObjects.Common.Position3D, Prisarix.CadInterop.Services.MonitorData>
                sampler,
            out Prisarix.Common.ValueObjects.Common.Position3D point,
            out Prisarix.CadInterop.Services.MonitorData monitorData);

        /// <summary>
        /// Same as the overload above plus a basePoint; both overloads also output MonitorData next
        /// to the point.
        /// </summary>
        DragResult AcquirePoint(Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie documentCookie,
            Prisarix.Common.InternationalSystemOfUnits.PositiveScalar dwgScale,
            Prisarix.Common.ValueObjects.Common.Position3D basePoint, DragPrompt prompt,
            JigCursorType cursorType, UserInputControls inputControls,
            Action<T, Prisarix.Common.ValueObjects.Common.Position3D, Prisarix.CadInterop.Services.MonitorData>
                sampler,
            out Prisarix.Common.ValueObjects.Common.Position3D point,
            out Prisarix.CadInterop.Services.MonitorData monitorData);

        /// <summary>
        /// The only member that gives back an ObjectId.
        /// </summary>
        Prisarix.CadInterop.Objects.Primitives.ObjectId Append();
    }
}
