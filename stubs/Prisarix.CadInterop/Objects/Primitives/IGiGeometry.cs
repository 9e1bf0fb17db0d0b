// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the geometry a drawn entity draws into.
using System;
using System.Collections.Generic;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The host's drawing surface of one draw call, in drawing units.
    /// </summary>
    public interface IGiGeometry
    {
        CadMatrix3D GetModelToWorldTransform();

        CadMatrix3D GetWorldToModelTransform();

        void PushModelTransform(CadMatrix3D matrix);

        void PopModelTransform();

        IDisposable PushPlanarClipBoundaryScoped(ReadOnlySpan<CadPlane> planes);

        IDisposable PushPolygonalClipBoundaryScoped(ReadOnlySpan<CadPoint2D> points, double frontClip, double backClip);

        void Circle(CadPoint3D center, double radius, CadVector3D normal);

        void Circle(CadPoint3D firstPoint, CadPoint3D secondPoint, CadPoint3D thirdPoint);

        void CircularArc(CadPoint3D center, double radius, CadVector3D normal, CadVector3D startVector, double sweepAngle, ArcType arcType);

        void CircularArc(CadPoint3D firstPoint, CadPoint3D secondPoint, CadPoint3D thirdPoint, ArcType arcType);

        void Polyline(ReadOnlySpan<CadPoint3D> vertices, CadVector3D normal);

        void WorldLine(CadPoint3D first, CadPoint3D second);

        void Polygon(ReadOnlySpan<CadPoint3D> vertices);

        void Shell(IReadOnlyList<CadPoint3D> vertices, IReadOnlyList<int> indices);

        void Shell(ReadOnlySpan<CadPoint3D> vertices, ReadOnlySpan<int> indices);

        void Text(CadPoint3D position, CadVector3D normal, CadVector3D direction, double height, double width, double oblique, string text);

        void XLine(CadPoint3D firstPoint, CadPoint3D secondPoint);

        void Ray(CadPoint3D basePoint, CadPoint3D throughPoint);
    }
}
