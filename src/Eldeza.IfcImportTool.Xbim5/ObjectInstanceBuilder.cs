/*
 * Builds an ObjectInstanceDataTransferObject for an IFC object. It assembles the type name,
 * property sets, shells, type object, placement, GlobalId, name, level and building. Property sets
 * come from the IsDefinedBy relations through the property set builder, plus one extra unnamed set
 * built from the object's express attributes. Shells come from MeshExtractor, and placement comes
 * from the primitives converter, or the identity when the object is not a product. Level data
 * exists only for building storeys and building data only for buildings; room and system are
 * always null.
 */
using System.Collections.Generic;
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Extensions;
using System.Linq;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;

namespace Eldeza.IfcImportTool.Xbim5
{
    /// <summary>
    /// Provide <b>ObjectInstanceDataTransferObject</b> specific for the Xbim data model.
    /// </summary>
    internal sealed class ObjectInstanceBuilder : IfcTransferObjectBuilder<IIfcObject, IIfcObjectDefinition, ObjectInstanceDataTransferObject> //declare type is IIfcObjectDefinition
    {
        private readonly IfcTransferObjectBuilder<IIfcPropertySetDefinition, IIfcPropertySetDefinition, PropertySetDataTransferObject> _propertiesBuilder;
        private readonly IfcTransferObjectBuilder<IIfcTypeObject, IIfcTypeObject, ObjectTypeDataTransferObject> _typeObjectBuilder;
        private readonly IfcPrimitivesConverter _primitivesConverter;
        /// <summary>
        /// Produces the shells, including their colours and per-part transformations.
        /// </summary>
        private readonly MeshExtractor _meshExtractor;
        private readonly PropertyDataTransferObjectProvider _propertyDataTransferObjectProvider;

        public ObjectInstanceBuilder(
            IfcTransferObjectBuilder<IIfcPropertySetDefinition, IIfcPropertySetDefinition, PropertySetDataTransferObject> propertiesBuilder,
            IfcTransferObjectBuilder<IIfcTypeObject, IIfcTypeObject, ObjectTypeDataTransferObject> typeObjectBuilder,
            IfcPrimitivesConverter primitivesConverter,
            MeshExtractor meshExtractor,
            PropertyDataTransferObjectProvider propertyDataTransferObjectProvider) : base(null)
        {
            Guard.ThrowIf.Argument.IsNull(meshExtractor, nameof(meshExtractor));
            Guard.ThrowIf.Argument.IsNull(primitivesConverter, nameof(primitivesConverter));
            Guard.ThrowIf.Argument.IsNull(typeObjectBuilder, nameof(typeObjectBuilder));
            Guard.ThrowIf.Argument.IsNull(propertiesBuilder, nameof(propertiesBuilder));
            Guard.ThrowIf.Argument.IsNull(propertyDataTransferObjectProvider, nameof(propertyDataTransferObjectProvider));
            _propertiesBuilder = propertiesBuilder;
            _typeObjectBuilder = typeObjectBuilder;
            _primitivesConverter = primitivesConverter;
            _meshExtractor = meshExtractor;
            _propertyDataTransferObjectProvider = propertyDataTransferObjectProvider;
        }

        /// <summary>
        /// Throws on a null object. The object class is the CLR type name of the xbim instance.
        /// </summary>
        protected override ObjectInstanceDataTransferObject Build(IIfcObject ifcObject)
        {
            Guard.ThrowIf.Argument.IsNull(ifcObject, nameof(ifcObject));

            var objectClass = new IfcObjectClass(ifcObject.GetType().Name);
            var properties = GetPropertiesInPropertySets(ifcObject);
            var shells = GetShells(ifcObject);
            var typeObject = GetTypeObject(ifcObject);
            var location = GetLocation(ifcObject);
            var level = GetLevel(ifcObject);
            var building = GetBuilding(ifcObject);

            // A null Name becomes an empty string. Room and system are always passed as null.
            return new ObjectInstanceDataTransferObject(objectClass, properties, shells, typeObject, location, new StringIfcGuid(ifcObject.GlobalId), ifcObject.Name?.ToString() ?? string.Empty, level, room: null, system: null, building: building);
        }

        private IReadOnlyList<PropertySetDataTransferObject> GetPropertiesInPropertySets(IIfcObject ifcObject)
        {
            // Each express attribute of the object's type is offered to the provider, and
            // attributes for which the provider returns null are skipped.
            var properties = ifcObject.ExpressType.Properties;
            var propertyDataTransferObjects = new List<PropertyDataTransferObject>();
            foreach (var (_, expressMetaProperty) in properties)
            {
                var propertyDataTransferObject = _propertyDataTransferObjectProvider.GetProperty(expressMetaProperty, ifcObject);
                if (propertyDataTransferObject != null)
                {
                    propertyDataTransferObjects.Add(propertyDataTransferObject);
                }
            }

            // A relating property definition can hold several property set definitions. SelectMany
            // flattens them, so every set is built separately.
            var dataTransferObjects = ifcObject.IsDefinedBy
                .Select(r => r.RelatingPropertyDefinition)
                .SelectMany(r => r.PropertySetDefinitions)
                .Select(_propertiesBuilder.BuildObject)
                .ToList();
            // The attribute set is appended last with an empty name, and it is added even when it
            // holds no properties.
            dataTransferObjects.Add(new PropertySetDataTransferObject(propertyDataTransferObjects, string.Empty));
            return dataTransferObjects;
        }

        private List<TransformedShellEntityDataTransferObject> GetShells(IIfcObject ifcObject)
        {
            return _meshExtractor.ToShellEntities(ifcObject).ToList();
        }

        /// <summary>
        /// For products, the placement is converted. For other objects, the result is an identity
        /// transform with origin (0, 0, 0) and axes (1, 0, 0), (0, 1, 0), (0, 0, 1).
        /// </summary>
        private TransformationDataTransferObject GetLocation(IIfcObject ifcObject)
        {
            if (ifcObject is IIfcProduct product)
            {
                return _primitivesConverter.ToTransformationMatrix(product.ObjectPlacement);
            }

            return new TransformationDataTransferObject(new Position3DDataTransferObject(0, 0, 0), new Position3DDataTransferObject(1, 0, 0),
                            new Position3DDataTransferObject(0, 1, 0), new Position3DDataTransferObject(0, 0, 1));
        }

        private ObjectTypeDataTransferObject GetTypeObject(IIfcObject ifcObject)
        {
            // Only the first typing relation is used. The result is null when the object has no
            // type.
            var ifcTypeObject = ifcObject.IsTypedBy.Select(r => r.RelatingType).FirstOrDefault();
            if (ifcTypeObject != null)
            {
                return _typeObjectBuilder.BuildObject(ifcTypeObject);
            }

            return null;
        }

        private LevelDto GetLevel(IIfcObject ifcObject)
        {
            // Any object that is not a building storey gets a null level.
            var ifcBuildingStorey = ifcObject as IIfcBuildingStorey;
            if (ifcBuildingStorey is null)
            {
                return null;
            }

            return ToLevelDto(ifcBuildingStorey);
        }

        private static BuildingDto GetBuilding(IIfcObject ifcObject)
        {
            var ifcBuilding = ifcObject as IIfcBuilding;
            if (ifcBuilding is null)
            {
                return null;
            }

            return ToBuildingDto(ifcBuilding);
        }

        /// <summary>
        /// Throws when the storey has no model. The extent is the union of the bounding boxes of
        /// every shape instance the geometry store reader yields.
        /// </summary>
        private LevelDto ToLevelDto(IIfcBuildingStorey ifcBuildingStorey)
        {
            var storeyModel = ifcBuildingStorey.Model;
            Guard.ThrowIf.Variable.IsNull(storeyModel, nameof(storeyModel));

            var rect = XbimRect3D.Empty;
            using (var geomStore = storeyModel.GeometryStore)
            {
                using (var geomReader = geomStore.BeginRead())
                {
                    foreach (var shape in geomReader.ShapeInstances)
                    {
                        rect.Union(shape.BoundingBox);
                    }
                }
            }

            // Only plan coordinates are scaled. For instance, a factor of 1000 turns Min.X 2.5
            // into 2500.
            var scaleFactor = _primitivesConverter.ToMmScaleFactor;
            var longName = ifcBuildingStorey.LongName?.ToString() ?? string.Empty;
            var name = ifcBuildingStorey.Name?.ToString() ?? string.Empty;

            // Arguments are name, long name, minimum X, minimum Y, maximum X and maximum Y, each
            // after scaling.
            return new LevelDto(name, longName, rect.Min.X * scaleFactor, rect.Min.Y * scaleFactor, rect.Max.X * scaleFactor, rect.Max.Y * scaleFactor);
        }

        /// <summary>
        /// Only the building name is carried, and a null name becomes an empty string.
        /// </summary>
        private static BuildingDto ToBuildingDto(IIfcBuilding ifcBuilding)
        {
            var name = ifcBuilding.Name?.ToString() ?? string.Empty;
            return new BuildingDto(name);
        }
    }
}
