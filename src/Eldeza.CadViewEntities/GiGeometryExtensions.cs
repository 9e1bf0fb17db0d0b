/*
 * Pushes a model transform on any IGiGeometry and returns a PushModelTransformationCookie that
 * holds the same geometry. The push has already happened when the cookie is returned.
 */
using Eldeza.CadGeometryConverters;
using Eldeza.Geometry;
using Eldeza.Interceptors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities
{
    public static class GiGeometryExtensions
    {
        public static PushModelTransformationCookie UsingModelTransform(
            this IGiGeometry geometry, 
            in Vector3 normal)
        {
            Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
            // The normal is first turned into a plane-to-world matrix, so both overloads push a
            // matrix.
            var planeToWorld = normal.PlaneToWorld();
            geometry.PushModelTransform(planeToWorld);
            return new PushModelTransformationCookie(geometry);
        }

        public static PushModelTransformationCookie UsingModelTransform(
            this IGiGeometry geometry,
            scoped in TransformationMatrixStruct matrix)
        {
            // A null geometry throws before anything is pushed.
            Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
            geometry.PushModelTransform(matrix);
            return new PushModelTransformationCookie(geometry);
        }
    }
}
