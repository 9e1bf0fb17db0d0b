/*
 * Turns an IFC entity into transformed shell DTOs. Each triangulated shape instance is read from
 * the xbim geometry, mirrored in Y when its transformation calls for it, built into a mesh DTO,
 * and paired with a colour and a transformation matrix. Products are grouped by style label
 * through the 3D model context so that each part carries its surface style rendering. Other
 * entities are read from the model's geometry store, keeping only the instances that have openings
 * and additions included. Colour maps per product label are built once in the constructor, from
 * the surface styles and the context's shape instances, and give the entity-level fallback colour.
 */
using Eldeza.CommonValueObjects;
using Eldeza.GraphicPrimitives.DTO;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.ModelGeometry.Scene;

namespace Eldeza.IfcImportTool.Xbim5
{
    /// <summary>
	/// Extract geometry from entity.
	/// </summary>
	internal sealed class MeshExtractor
    {
        private readonly IfcTransferObjectBuilder<XbimMeshGeometry3D, XbimMeshGeometry3D, MeshDataTransferObject> _meshBuilder;
        private readonly IfcStore _xbimModel;
        private readonly Xbim3DModelContext _xbim3DModelContext;
        private readonly IfcPrimitivesConverter _primitivesConverter;
        /// <summary>
        /// Keyed by product entity label. Each value is the colour map of the style of the first
        /// shape instance seen for that product, or one shared new XbimColourMap when that style
        /// has no surface style map.
        /// </summary>
        private readonly Dictionary<Int32, XbimColourMap> _colourMaps;

        public MeshExtractor(IfcTransferObjectBuilder<XbimMeshGeometry3D, XbimMeshGeometry3D, MeshDataTransferObject> meshBuilder, IfcPrimitivesConverter primitivesConverter, IfcStore xbimModel, Xbim3DModelContext modelContext)
        {
            Guard.ThrowIf.Argument.IsNull(modelContext, nameof(modelContext));
            Guard.ThrowIf.Argument.IsNull(xbimModel, nameof(xbimModel));
            Guard.ThrowIf.Argument.IsNull(primitivesConverter, nameof(primitivesConverter));
            Guard.ThrowIf.Argument.IsNull(meshBuilder, nameof(meshBuilder));
            _meshBuilder = meshBuilder;
            _primitivesConverter = primitivesConverter;
            _xbimModel = xbimModel;
            _xbim3DModelContext = modelContext;
            // This must run after _xbimModel and _xbim3DModelContext are assigned, because
            // CreateColourMaps reads both of them.
            _colourMaps = CreateColourMaps();
        }


        /// <summary>
        /// Throws on a null entity. Returns an empty sequence when the entity has no triangulated
        /// geometry; otherwise it returns one DTO per mesh part, in the order GetEntityGeometry
        /// produced them.
        /// </summary>
        public IEnumerable<TransformedShellEntityDataTransferObject> ToShellEntities(IPersistEntity entity)
        {
            Guard.ThrowIf.Argument.IsNull(entity, nameof(entity));

            var entityGeometry = GetEntityGeometry(entity);
            if (entityGeometry.IsEmpty())
            {
                return Enumerable.Empty<TransformedShellEntityDataTransferObject>();
            }

            var xbimColour = GetColor(entity);
            // The entity-level colour comes from the colour maps. When GetColor finds none, the
            // fixed Color.FromSRgb(0, 0, 0, 255) is used instead.
            var defaultColor = xbimColour == null ? Color.FromSRgb(0, 0, 0, 255) : _primitivesConverter.ConvertColor(xbimColour);

            var shellEntities = new List<TransformedShellEntityDataTransferObject>();
            foreach (var entityGeometryPart in entityGeometry)
            {
                // The converter receives the part, which may carry a surface style rendering,
                // together with the entity-level colour as the fallback.
                var shellColor = _primitivesConverter.ConvertColor(entityGeometryPart, defaultColor);
                var mesh = _meshBuilder.BuildObject(entityGeometryPart.Mesh);
                shellEntities.Add(new TransformedShellEntityDataTransferObject(new ShellEntityDataTransferObject(mesh, shellColor), entityGeometryPart.TransformationMatrix));
            }

            return shellEntities;
        }

        /// <summary>
        /// Products take the style-grouped path through the model context. Any other entity is read
        /// directly from its model's geometry store.
        /// </summary>
        private IReadOnlyList<IfcMeshData> GetEntityGeometry(IPersistEntity entity)
        {
            if (entity is IIfcProduct product)
            {
                return GetGeometryOfProduct(product);
            }

            return GetGeometryByXBimGetMesh(entity);
        }

        /// <summary>
        /// Negates the Y of every position and normal and leaves triangle indices untouched, so (1,
        /// 2, 3) becomes (1, -2, 3). A null list stays null because of the ?. operator.
        /// </summary>
        private void MirrorMeshAlongYAxis(ref XbimMeshGeometry3D mesh)
        {
            mesh.Normals = mesh.Normals?.Select(vector => new XbimVector3D(vector.X, -vector.Y, vector.Z)).ToList();
            mesh.Positions = mesh.Positions?.Select(position => new XbimPoint3D(position.X, -position.Y, position.Z)).ToList();
        }

        /// <summary>
        /// Gets the geometry of the provided object using XbimShapeInstanceExtensions.GetMesh GetMesh method.
        /// </summary>
        /// <param name="entity">The provided entity.</param>
        /// <returns>Entity geometry.</returns>
        private IReadOnlyList<IfcMeshData> GetGeometryByXBimGetMesh(IPersistEntity entity)
        {
            var meshes = new List<IfcMeshData>();

            var model = entity.Model;
            Guard.ThrowIf.Variable.IsNull(model, nameof(model));
            // The model's geometry store and its reader are both disposed when these blocks end.
            using (var geomStore = model.GeometryStore)
            {
                Guard.ThrowIf.Variable.IsNull(geomStore, nameof(geomStore));
                using (var geomReader = geomStore.BeginRead())
                {
                    // Only the OpeningsAndAdditionsIncluded representation is taken here. The
                    // product path instead drops only OpeningsAndAdditionsExcluded.
                    foreach (var shapeInstance in geomReader.ShapeInstancesOfEntity(entity).Where(x => x.RepresentationType == XbimGeometryRepresentationType.OpeningsAndAdditionsIncluded))
                    {
                        var mesh = GetShapeGeometryWithoutTransformation(shapeInstance);
                        // Shape instances with no triangle indices produce no mesh data.
                        if (mesh.TriangleIndexCount > 0)
                        {
                            // The converter reports through needMirrorMesh whether the
                            // transformation requires a mirror. If it does, the mesh's Y is
                            // negated before the mesh is paired with the returned matrix.
                            var matrix = _primitivesConverter.ToTransformationMatrix(shapeInstance.Transformation, out var needMirrorMesh);
                            if (needMirrorMesh)
                            {
                                MirrorMeshAlongYAxis(ref mesh);
                            }

                            meshes.Add(new IfcMeshData(mesh, matrix));
                        }
                    }
                }
            }

            return meshes;
        }

        /// <summary>
		/// Gets the geometry of the provided object.
		/// </summary>
		/// <param name="product">The provided entity.</param>
		/// <returns>Entity geometry.</returns>
		private IReadOnlyList<IfcMeshData> GetGeometryOfProduct(IIfcProduct product)
        {
            var meshes = new List<IfcMeshData>();

            // Keys are style labels and values are the product's shape instances that use that
            // style.
            var styleDictionary = BuildStyleDictionary(product, _xbim3DModelContext);
            foreach (var styleWithSurfaces in styleDictionary)
            {
                var instances = _xbimModel.Instances;
                Guard.ThrowIf.Variable.IsNull(instances, nameof(instances));
                // The style label is looked up among the model instances. The as-cast yields null
                // when the label is not a surface style, and the rendering below then becomes null
                // as well.
                var surfaceStyle = instances[styleWithSurfaces.Key] as IIfcSurfaceStyle;
                // Only the first rendering style of the surface style is used.
                var surfaceStyleRendering = surfaceStyle?.Styles?.OfType<IIfcSurfaceStyleRendering>().FirstOrDefault();
                foreach (var shape in styleWithSurfaces.Value)
                {
                    var mesh = GetShapeGeometryWithoutTransformation(shape);

                    if (mesh.TriangleIndexCount == 0)
                    {
                        continue;
                    }

                    var matrix = _primitivesConverter.ToTransformationMatrix(shape.Transformation, out var needMirrorMesh);
                    if (needMirrorMesh)
                    {
                        MirrorMeshAlongYAxis(ref mesh);
                    }

                    meshes.Add(new IfcMeshData(mesh, surfaceStyleRendering, matrix));
                }
            }

            return meshes;
        }

        /// <summary>
        /// Decodes the stored shape bytes into a triangulation. The vertices stay in the shape's
        /// own coordinates, and the instance transformation is handled separately by the callers.
        /// </summary>
        private XbimMeshGeometry3D GetShapeGeometryWithoutTransformation(XbimShapeInstance shapeInstance)
        {
            using var stream = new MemoryStream(_xbim3DModelContext.ShapeGeometry(shapeInstance).ShapeData);
            using var reader = new BinaryReader(stream);
            return ToMesh(reader.ReadShapeTriangulation());
        }

        /// <summary>
        /// Copies the vertices as positions and appends the indices of every face in order, so two
        /// faces with 3 and 6 indices give 9 triangle indices. Throws when Faces is null.
        /// </summary>
        private XbimMeshGeometry3D ToMesh(XbimShapeTriangulation shapeTriangulation)
        {
            var mesh = new XbimMeshGeometry3D();
            mesh.Positions.AddRange(shapeTriangulation.Vertices);
            var faces = shapeTriangulation.Faces;
            Guard.ThrowIf.Variable.IsNull(faces, nameof(faces));

            foreach (var face in faces)
            {
                mesh.TriangleIndices.AddRange(face.Indices);
            }

            return mesh;
        }

        /// <summary>
        /// Builds the style dictionary.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="xbim3DmodelContext">The model context.</param>
        /// <returns>Style match to shape instance.</returns>
        private static Dictionary<Int32, List<XbimShapeInstance>> BuildStyleDictionary(IIfcProduct entity, Xbim3DModelContext xbim3DmodelContext)
        {
            // Groups the instances by StyleLabel while keeping their encounter order. For example,
            // instances a, b, c with labels 5, 7, 5 give {5: [a, c], 7: [b]}.
            var styleDictionary = new Dictionary<Int32, List<XbimShapeInstance>>();

            xbim3DmodelContext.ShapeInstancesOf(entity)
                .Where(s => s.RepresentationType != XbimGeometryRepresentationType.OpeningsAndAdditionsExcluded)
                .ForEach(part =>
            {
                if (styleDictionary.TryGetValue(part.StyleLabel, out var style))
                {
                    style.Add(part);
                    return;
                }

                style = new List<XbimShapeInstance> { part };
                styleDictionary.Add(part.StyleLabel, style);
            });

            return styleDictionary;
        }

        /// <summary>
        /// Returns null when the entity's label has no colour map. Otherwise it prefers the colour
        /// keyed by the entity's CLR type name.
        /// </summary>
        private XbimColour GetColor(IPersistEntity entityLabel)
        {
            if (!_colourMaps.ContainsKey(entityLabel.EntityLabel))
            {
                return null;
            }

            var colourMap = _colourMaps[entityLabel.EntityLabel];
            if (colourMap.Contains(entityLabel.GetType().Name))
            {
                return colourMap[entityLabel.GetType().Name];
            }

            // When the map has no entry for the type name, the first colour in the map is used, or
            // null if the map yields nothing.
            return colourMap.FirstOrDefault();
        }

        /// <summary>
        /// Works in two passes. The first maps each surface style label to its texture colour map.
        /// The second gives each product label the map of the first non-null shape instance seen
        /// for it, and later instances of the same product are ignored.
        /// </summary>
        private Dictionary<Int32, XbimColourMap> CreateColourMaps()
        {
            var result = new Dictionary<Int32, XbimColourMap>();
            var defaultColourMap = new XbimColourMap();
            var surfaceColourMaps = new Dictionary<Int32, XbimColourMap>();
            foreach (var surface in _xbimModel.Instances.OfType<IIfcSurfaceStyle>())
            {
                var colourMap = XbimTexture.Create(surface).ColourMap;
                surfaceColourMaps.Add(surface.EntityLabel, colourMap);
            }

            var shapeInstances = _xbim3DModelContext.ShapeInstances();
            foreach (var shapeInstance in shapeInstances)
            {
                if (!(shapeInstance is null))
                {
                    var productLabel = shapeInstance.IfcProductLabel;
                    if (!result.ContainsKey(productLabel))
                    {
                        // Styles without a surface style map all share the single defaultColourMap
                        // instance.
                        result.Add(productLabel, surfaceColourMaps.ContainsKey(shapeInstance.StyleLabel) ? surfaceColourMaps[shapeInstance.StyleLabel] : defaultColourMap);
                    }
                }
            }

            return result;
        }
    }
}
