/*
 * Turns collected vertices and triangles into an IFC2x3 faceted boundary representation in the
 * given model. Each vertex becomes one cartesian point, created up front so that faces share point
 * instances by index. Each triangle becomes a face bounded by a three-point loop, and all faces go
 * into one closed shell that becomes the brep's outer boundary. Every entity is created through
 * the model's instance collection.
 */
using System.Linq;
using Xbim.Common;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.TopologyResource;

namespace Eldeza.IfcImportTool.Xbim5.Export.MeshBuilders
{
    internal sealed class IfcFacetedBrepBuilder : IfcMeshBuilder<IfcFacetedBrep>
    {
        private readonly IModel _model;

        public IfcFacetedBrepBuilder(IModel model)
        {
            Guard.ThrowIf.Argument.IsNull(model);

            _model = model;
        }

        protected override IfcFacetedBrep CreateShape()
        {
            // Points are created before faces because each face looks its corners up by index in
            // this array.
            var points = Vertices.Select(CreatePoint).ToArray();
            var shell = _model.Instances.New<IfcClosedShell>();

            foreach (var face in Faces)
            {
                shell.CfsFaces.Add(CreateFace(face, points));
            }

            return _model.Instances.New<IfcFacetedBrep>(brep =>
            {
                brep.Outer = shell;
            });
        }

        private IfcFace CreateFace(MeshFace face, IfcCartesianPoint[] points)
        {
            var (i1, i2, i3) = face;
            // A face index outside the vertex list throws IndexOutOfRangeException here.
            var firstPoint = points[i1];
            var secondPoint = points[i2];
            var thirdPoint = points[i3];
            var polyLoop = _model.Instances.New<IfcPolyLoop>(loop =>
            {
                loop.Polygon.Add(firstPoint);
                loop.Polygon.Add(secondPoint);
                loop.Polygon.Add(thirdPoint);
            });
            var outerBound = _model.Instances.New<IfcFaceOuterBound>(bound =>
            {
                bound.Bound = polyLoop;
                // True means the loop's point order is used as given, so the triangle's winding
                // decides which side faces out.
                bound.Orientation = true;
            });

            return _model.Instances.New<IfcFace>(ifcFace =>
            {
                ifcFace.Bounds.Add(outerBound);
            });
        }

        private IfcCartesianPoint CreatePoint(MeshPoint vertex)
        {
            var result = _model.Instances.New<IfcCartesianPoint>();

            result.Coordinates.Add(new IfcLengthMeasure(vertex.X));
            result.Coordinates.Add(new IfcLengthMeasure(vertex.Y));
            result.Coordinates.Add(new IfcLengthMeasure(vertex.Z));

            return result;
        }
    }
}
