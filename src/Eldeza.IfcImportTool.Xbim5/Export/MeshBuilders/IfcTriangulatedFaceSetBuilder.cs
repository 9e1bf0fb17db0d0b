/*
 * Turns collected vertices and triangles into an IFC4 triangulated face set. All vertices go into
 * one point list, each triangle becomes a row of coordinate indices, and the set is marked closed.
 */
using Xbim.Common;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.Export.MeshBuilders
{
    internal sealed class IfcTriangulatedFaceSetBuilder : IfcMeshBuilder<IfcTriangulatedFaceSet>
    {
        private readonly IModel _model;

        public IfcTriangulatedFaceSetBuilder(IModel model)
        {
            Guard.ThrowIf.Argument.IsNull(model);

            _model = model;
        }

        protected override IfcTriangulatedFaceSet CreateShape()
        {
            var coordinates = _model.Instances.New<IfcCartesianPointList3D>();

            foreach (var point in Vertices)
            {
                // Taking the row at index Count addresses a new row after the last one, so each
                // vertex adds one row of X, Y and Z.
                coordinates.CoordList.GetAt(coordinates.CoordList.Count).AddRange(new IfcLengthMeasure[]
                {
                    point.X, point.Y, point.Z,
                });
            }

            var triangulatedFaceSet = _model.Instances.New<IfcTriangulatedFaceSet>(triangulatedFaceSet =>
            {
                triangulatedFaceSet.Closed = true;
                triangulatedFaceSet.Coordinates = coordinates;
            });

            foreach (var face in Faces)
            {
                var (i1, i2, i3) = face;

                // IFC coordinate indices start at 1, so the zero-based face (0, 1, 2) is written
                // as (1, 2, 3).
                triangulatedFaceSet.CoordIndex.GetAt(triangulatedFaceSet.CoordIndex.Count).AddRange(new IfcPositiveInteger[]
                {
                    i1 + 1,
                    i2 + 1,
                    i3 + 1,
                });
            }

            return triangulatedFaceSet;
        }
    }
}
