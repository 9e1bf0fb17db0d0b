// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a custom grip of a custom entity.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.CustomGrip
{
    /// <summary>
    /// A grip the entity gives the host; the host draws it through the grip itself.
    /// </summary>
    public interface ICustomGripData
    {
        bool IsViewportSpecificGraphics { get; }

        CadPoint3D GripPoint { get; }

        void GripWorldDraw(IGiWorldDraw giWorldDraw, ObjectId entityId, GripDrawType drawType, CadPoint3D? cursorPoint, double gripScale);

        void GripViewportDraw(IGiViewportDraw giViewportDraw, ObjectId entityId, GripDrawType drawType, CadPoint3D? cursorPoint, double gripScale);
    }
}
