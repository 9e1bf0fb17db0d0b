// Stand-in for Xbim.ModelGeometry.Scene.Xbim3DModelContext (Xbim toolkit's geometry engine, not
// served): not a solid modeller; it triangulates the simple bodies IFC files of the helper's tests
// hold (rectangle extrusions, triangulated face sets, mapped items) and stores one shape instance
// per body item of each product.
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Exceptions;
using Xbim.Common.Geometry;
using Xbim.Geometry.Engine.Interop;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;

namespace Xbim.ModelGeometry.Scene
{
    public sealed class Xbim3DModelContext
    {
        private readonly IfcStore _model;

        public Xbim3DModelContext(IModel model)
        {
            // Xbim's context accepts any IModel; this stub throws unless the model was opened by
            // IfcStore, because it writes shapes into that store's GeometryData.
            _model = model as IfcStore ?? throw new XbimException("The geometry context needs a model opened by IfcStore.");
        }

        /// <summary>Threads used to build geometry; this stand-in always builds on the calling thread.</summary>
        public int MaxThreads { get; set; }

        /// <summary>Triangulates every product's body and fills the model's geometry store.</summary>
        public bool CreateContext()
        {
            Dictionary<int, int> styleOfItem = _model.Instances.OfType<IIfcStyledItem>()
                .Where(s => s.Item is not null)
                .Select(s => (Item: s.Item!.EntityLabel, Style: s.Styles.OfType<IIfcSurfaceStyle>().FirstOrDefault()))
                .Where(p => p.Style is not null)
                .GroupBy(p => p.Item)
                .ToDictionary(g => g.Key, g => g.First().Style!.EntityLabel);
            var instanceLabel = 0;
            // Each product with a representation is meshed on the calling thread, and openings are
            // never cut or booleans applied, unlike Xbim's engine, even though every instance is
            // tagged OpeningsAndAdditionsIncluded.
            foreach (IIfcProduct product in _model.Instances.OfType<IIfcProduct>())
            {
                if (product.Representation is null)
                {
                    continue;
                }
                XbimMatrix3D placement = Placements.ToMatrix(product.ObjectPlacement);
                foreach (IIfcRepresentationItem item in product.Representation.Representations
                             .OfType<IIfcShapeRepresentation>().SelectMany(r => r.Items))
                {
                    foreach (var (shape, itemTransform) in Triangulate(item, XbimMatrix3D.Identity))
                    {
                        XbimMatrix3D transformation = XbimMatrix3D.Multiply(itemTransform, placement);
                        var bounds = XbimRect3D.Empty;
                        foreach (XbimPoint3D vertex in shape.Vertices)
                        {
                            bounds.Union(transformation.Transform(vertex));
                        }
                        // Each shape gets a geometry label equal to its own instance label, so
                        // copies of one mapped item never share a geometry record as they can in
                        // Xbim.
                        instanceLabel++;
                        _model.GeometryData.Add(
                            new XbimShapeInstance
                            {
                                InstanceLabel = instanceLabel,
                                IfcProductLabel = product.EntityLabel,
                                StyleLabel = styleOfItem.TryGetValue(item.EntityLabel, out int style) ? style : 0,
                                ShapeGeometryLabel = instanceLabel,
                                RepresentationType = XbimGeometryRepresentationType.OpeningsAndAdditionsIncluded,
                                Transformation = transformation,
                                BoundingBox = bounds
                            },
                            new XbimShapeGeometry { ShapeLabel = instanceLabel, ShapeData = shape.ToBytes() });
                    }
                }
            }
            return true;
        }

        public IEnumerable<XbimShapeInstance> ShapeInstances() => _model.GeometryData.Instances;

        public IEnumerable<XbimShapeInstance> ShapeInstancesOf(IIfcProduct product)
            => _model.GeometryData.Instances.Where(i => i.IfcProductLabel == product.EntityLabel);

        public XbimShapeGeometry ShapeGeometry(XbimShapeInstance shapeInstance)
            => _model.GeometryData.Geometry(shapeInstance.ShapeGeometryLabel);

        /// <summary>Shapes of one item with the item's own transform; unsupported items give none.</summary>
        private static IEnumerable<(XbimShapeTriangulation Shape, XbimMatrix3D Transform)> Triangulate(IIfcRepresentationItem item, XbimMatrix3D transform)
        {
            switch (item)
            {
                case IIfcExtrudedAreaSolid { SweptArea: IIfcRectangleProfileDef profile } solid:
                    yield return (ExtrudeRectangle(solid, profile), transform);
                    break;
                case IIfcTriangulatedFaceSet faceSet:
                    yield return (FromFaceSet(faceSet), transform);
                    break;
                case IIfcMappedItem mapped:
                    // Mapped shapes sit at the map's origin, then the item's operator places them.
                    XbimMatrix3D mapping = XbimMatrix3D.Multiply(
                        XbimMatrix3D.Multiply(Placements.ToMatrix(mapped.MappingSource.MappingOrigin), Placements.ToMatrix(mapped.MappingTarget)),
                        transform);
                    foreach (IIfcRepresentationItem inner in mapped.MappingSource.MappedRepresentation.Items)
                    {
                        foreach (var shape in Triangulate(inner, mapping))
                        {
                            yield return shape;
                        }
                    }
                    break;
            }
        }

        /// <summary>A box: the profile rectangle (centred on its position) swept along the direction.</summary>
        private static XbimShapeTriangulation ExtrudeRectangle(IIfcExtrudedAreaSolid solid, IIfcRectangleProfileDef profile)
        {
            double halfX = (double)profile.XDim / 2, halfY = (double)profile.YDim / 2;
            XbimMatrix3D profilePosition = profile.Position is null ? XbimMatrix3D.Identity : Placements.ToMatrix(profile.Position);
            XbimMatrix3D solidPosition = solid.Position is null ? XbimMatrix3D.Identity : Placements.ToMatrix(solid.Position);
            XbimVector3D direction = Placements.Direction(solid.ExtrudedDirection, new XbimVector3D(0, 0, 1));
            double depth = (double)solid.Depth;
            var corners = new[] { (-halfX, -halfY), (halfX, -halfY), (halfX, halfY), (-halfX, halfY) }
                .Select(c => profilePosition.Transform(new XbimPoint3D(c.Item1, c.Item2, 0)))
                .ToList();
            var vertices = corners
                .Concat(corners.Select(c => new XbimPoint3D(c.X + direction.X * depth, c.Y + direction.Y * depth, c.Z + direction.Z * depth)))
                .Select(solidPosition.Transform)
                .ToList();
            // Bottom 0-3, top 4-7; each face is two triangles wound outwards.
            int[][] quads =
            {
                new[] { 0, 3, 2, 1 }, new[] { 4, 5, 6, 7 }, new[] { 0, 1, 5, 4 },
                new[] { 1, 2, 6, 5 }, new[] { 2, 3, 7, 6 }, new[] { 3, 0, 4, 7 }
            };
            var faces = quads.Select(q => new XbimFaceTriangulation(new[] { q[0], q[1], q[2], q[0], q[2], q[3] })).ToList();
            return new XbimShapeTriangulation(vertices, faces);
        }

        /// <summary>
        /// Only Coordinates and CoordIndex are read; normals and PnIndex of the face set are
        /// ignored here, unlike Xbim's engine.
        /// </summary>
        private static XbimShapeTriangulation FromFaceSet(IIfcTriangulatedFaceSet faceSet)
        {
            var vertices = faceSet.Coordinates.CoordList
                .Select(c => c.Select(v => (double)v).ToArray())
                .Select(c => new XbimPoint3D(c[0], c[1], c.Length > 2 ? c[2] : 0))
                .ToList();
            // IFC indices are one-based.
            int[] indices = faceSet.CoordIndex.SelectMany(t => t.Select(i => (int)(long)i - 1)).ToArray();
            return new XbimShapeTriangulation(vertices, new[] { new XbimFaceTriangulation(indices) });
        }
    }
}
