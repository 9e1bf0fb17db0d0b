// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a host jig that drags an entity under the cursor.
using System;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Jiging
{
    /// <summary>
    /// Drags an entity while the user gives an angle, a distance or a point; the sampler moves the
    /// entity with each cursor position. Append adds the entity to the drawing.
    /// </summary>
    public interface IJig<out T> : IDisposable
        where T : class, ICadDbEntity
    {
        DragResult AcquireAngle(out double angleInRadians, CadPoint3D basePoint, DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls, Action<T, double> sampler);

        DragResult AcquireDistance(out double distance, CadPoint3D basePoint, DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls, Action<T, double> sampler);

        DragResult AcquirePoint(out CadPoint3D point, out MonitorData monitorData, CadDocumentCookie documentCookie, DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls, Action<T, CadPoint3D, MonitorData> sampler);

        DragResult AcquirePoint(out CadPoint3D point, out MonitorData monitorData, CadDocumentCookie documentCookie, CadPoint3D basePoint, DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls, Action<T, CadPoint3D, MonitorData> sampler);

        ObjectId Append();
    }
}
