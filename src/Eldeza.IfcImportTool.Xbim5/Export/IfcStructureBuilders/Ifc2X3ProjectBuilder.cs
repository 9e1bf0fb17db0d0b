/*
 * Builds an IFC2x3 model inside an xBIM IfcStore for the base IfcProjectBuilder. The constructor
 * creates a 3D representation context, a project with SI units and a site aggregated under that
 * project, then exposes the site through a site builder. The base class calls the protected
 * factory overrides to create buildings, storeys, spaces, elements, systems, property sets and the
 * nested builders that link them. Each nested builder creates its relationship entity on first use
 * and appends later objects to it. Geometry is wrapped once into a representation map at the
 * origin, then placed per product by mapped items that each carry a transformation and a surface
 * style, and every shape representation joins one shared presentation layer.
 */
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcImportTool.Xbim5.Export.MeshBuilders;
using Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty;
using Prisarix.Common.Guard;
using System;
using System.ComponentModel;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Step21;
using Xbim.Ifc;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.UtilityResource;

namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders
{
    /// <summary>
    /// Localizable(false) from System.ComponentModel marks the many fixed IFC literals in this
    /// class (context type, representation identifiers, layer and site names) as text that is not
    /// to be translated.
    /// </summary>
    [Localizable(false)]
    internal sealed class Ifc2X3ProjectBuilder: IfcProjectBuilder<IfcProduct, IfcFacetedBrep, IfcRepresentationMap, IfcPropertySet>
    {
        /// <summary>
        /// Used only for the shape representation inside a representation map; the product-level
        /// shapes built by ProductBuilder use "MappedRepresentation" instead, because they hold
        /// mapped items rather than breps.
        /// </summary>
        private const string BrepRepresentationType = "Brep";
        /// <summary>
        /// Handed to every Ifc2X3PropertySetBuilder that CreateIfcPropertySet makes, so all
        /// property sets in the model convert values with the same schema.
        /// </summary>
        private readonly ToIfc2X3ValueConvertersSchema _valueConverters;
        /// <summary>
        /// Converts each property data transfer object into entries of the property set builder
        /// passed to it.
        /// </summary>
        private readonly IfcPropertyConverter _propertyConverter;
        /// <summary>
        /// Built over the same model and used by NewElement and CreateTypeObject to turn an IFC
        /// class name into a concrete xBIM type to instantiate.
        /// </summary>
        private readonly IfcObjectClassTypeResolver _objectClassTypeResolver;
        /// <summary>
        /// Backing field for Layer; it stays null until the first shape representation is created,
        /// so a model without geometry gets no layer.
        /// </summary>
        private IfcPresentationLayerAssignment _layer;
        public Ifc2X3ProjectBuilder(IfcStore model, StringIfcGuid projectGuid, ToIfc2X3ValueConvertersSchema valueConverters,
            IfcPropertyConverter propertyConverter)
        {
            // Only model, valueConverters and propertyConverter are null-checked here; name-like
            // arguments are checked in each factory method instead.
            Guard.ThrowIf.Argument.IsNull(model, nameof(model));
            Guard.ThrowIf.Argument.IsNull(valueConverters, nameof(valueConverters));
            Guard.ThrowIf.Argument.IsNull(propertyConverter, nameof(propertyConverter));
            // The schema check runs before any entity is created, so a model that cannot be
            // written as IFC2x3 fails before anything is written into it.
            IfcModelSchemaGuard.ThrowIfNotWritableAs(model, XbimSchemaVersion.Ifc2X3);
            Model = model;
            _valueConverters = valueConverters;
            _propertyConverter = propertyConverter;
            _objectClassTypeResolver = new IfcObjectClassTypeResolver(model);
            // The world coordinate system is a placement at 0,0,0 with no Axis or RefDirection, so
            // under IFC rules the default Z and X directions apply.
            IfcAxis2Placement3D worldCoordinateSystem = CreateOriginPlacement();
            // The context is kept in a property because every shape representation built later, in
            // NewRepresentationMap and in ProductBuilder, must point to it through ContextOfItems.
            RepresentationContext = New<IfcGeometricRepresentationContext>(context =>
            {
                context.ContextType = "Model";
                context.ContextIdentifier = "Building Model";
                context.CoordinateSpaceDimension = 3;
                // Precision is in the project's length unit; with the SI units set below that is
                // 0.00001 of the unit, a hundredth of a millimetre if the unit is metres.
                context.Precision = 0.00001;
                context.WorldCoordinateSystem = worldCoordinateSystem;
            });
            var project = New<IfcProject>(ifcProject =>
            {
                // Initialize with the SIUnitsUK preset sets up the project's unit assignment
                // through xBIM before the name and GlobalId are set.
                ifcProject.Initialize(ProjectUnits.SIUnitsUK);
                ifcProject.Name = "Project";
                // The project takes the caller's GUID as given; the site GUID below is derived
                // from the same value.
                ifcProject.GlobalId = projectGuid.Value;
                ifcProject.RepresentationContexts.Add(RepresentationContext);
            });
            var site = New<IfcSite>(ifcSite =>
            {
                // The site GlobalId is built from the caller's project GUID together with the
                // text "Site".
                ifcSite.GlobalId = IfcGlobalIdCreator.CreateFromString(projectGuid.Value + "Site").Value;
                ifcSite.Name = "Site";
                ifcSite.CompositionType = IfcElementCompositionEnum.ELEMENT;
            });
            // The aggregation is not kept: the project gets no other children here, and further
            // structure hangs off the site.
            New<IfcRelAggregates>(relation =>
            {
                relation.RelatingObject = project;
                relation.RelatedObjects.Add(site);
            });
            // The site is wrapped in the same ProductBuilder used for every other product, so
            // relations added under the site go through that builder's lazy aggregation and
            // containment code.
            SiteBuilder = new IfcSiteBuilder(new ProductBuilder(this, site));
        }
        public override IIfcSiteBuilder SiteBuilder { get; }
        private IfcStore Model { get; }
        private IfcGeometricRepresentationContext RepresentationContext { get; }
        /// <summary>
        /// Created lazily on first access and cached in _layer, so every shape representation in
        /// the model, both map shapes and product shapes, is added to this single layer named "All
        /// Elements".
        /// </summary>
        private IfcPresentationLayerAssignment Layer => _layer ?? (_layer = New<IfcPresentationLayerAssignment>(layer =>
        {
            layer.Name = "All Elements";
        }));

        #region Implementation of IfcProjectBuilder<IfcProduct,IfcFacetedBrep,IfcRepresentationMap,IfcPropertySet>

        /// <summary>
        /// Создает новый экземпляр <see cref="IfcBuilding"/>.
        /// </summary>
        /// <param name="globalId">Глобальная идентификатор постройки.</param>
        /// <param name="name">Имя постройки в модели.</param>
        /// <returns>Построка модели.</returns>
        protected override IfcProduct NewBuilding(StringIfcGuid globalId, string name)
        {
            // Only name is checked; globalId is read as given.
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            return New<IfcBuilding>(ifcBuilding =>
            {
                ifcBuilding.GlobalId = globalId.Value;
                ifcBuilding.Name = name;
                // Buildings, storeys, spaces and the site all use the ELEMENT composition type.
                ifcBuilding.CompositionType = IfcElementCompositionEnum.ELEMENT;
            });
        }

        /// <summary>
        /// Создает новый экземпляр <see cref="IfcBuildingStorey"/>.
        /// </summary>
        /// <param name="globalId">Глобальный идентификатор этажа постройки.</param>
        /// <param name="name">Имя этажа в модели.</param>
        /// <param name="longName">Длинное имя этажа в модели.</param>
        /// <param name="elevation">Отметка этажа.</param>
        /// <returns>Этаж постройки.</returns>
        protected override IfcProduct NewStorey(StringIfcGuid globalId, string name, string longName, double elevation)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(longName, nameof(longName));
            return New<IfcBuildingStorey>(ifcStorey =>
            {
                ifcStorey.GlobalId = globalId.Value;
                ifcStorey.Name = name;
                ifcStorey.LongName = longName;
                ifcStorey.CompositionType = IfcElementCompositionEnum.ELEMENT;
                // The elevation is stored as passed, in the project's length unit, without
                // conversion.
                ifcStorey.Elevation = elevation;
            });
        }

        /// <summary>
        /// Создает новый экземпляр <see cref="IfcSpace"/>.
        /// </summary>
        /// <param name="globalId">Глобальный идентификатор помещения.</param>
        /// <param name="name">Имя помещения в модели.</param>
        /// <param name="longName">Длинное имя помещения в модели.</param>
        /// <param name="elevationWithFlooring">Высотная отметка с учетом высоты пола.</param>
        /// <returns>Помещение.</returns>
        protected override IfcProduct NewSpace(StringIfcGuid globalId, string name, string longName, double elevationWithFlooring)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(longName, nameof(longName));
            return New<IfcSpace>(ifcSpace =>
            {
                ifcSpace.GlobalId = globalId.Value;
                ifcSpace.Name = name;
                ifcSpace.LongName = longName;
                ifcSpace.CompositionType = IfcElementCompositionEnum.ELEMENT;
                // Every space created here is marked INTERNAL; no input selects an exterior space.
                ifcSpace.InteriorOrExteriorSpace = IfcInternalOrExternalEnum.INTERNAL;
                ifcSpace.ElevationWithFlooring = elevationWithFlooring;
            });
        }

        /// <summary>
        /// Создает новый экземпляр типизированный модели продукта.
        /// </summary>
        /// <param name="ifcClassName">Имя класса модели в формате IFC.</param>
        /// <param name="name">Имя элемента в модели.</param>
        /// <param name="globalId">Глобальный идентификатор элемента в модели.</param>
        /// <returns>Модель элемента.</returns>
        protected override IfcProduct NewElement(string ifcClassName, string name, StringIfcGuid globalId)
        {
            Guard.ThrowIf.Argument.IsNull(ifcClassName, nameof(ifcClassName));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            // The resolver receives the class name and three types; the cast below requires the
            // resolved type to derive from IfcProduct, otherwise an InvalidCastException is thrown
            // after the instance already exists in the model.
            Type objectClass = _objectClassTypeResolver.Resolve(ifcClassName,
                typeof(IfcProduct), typeof(IfcSpatialStructureElement), typeof(IfcBuildingElementProxy));
            // Model.Instances.New with a Type creates the entity without an initializer, so Name
            // and GlobalId are assigned after creation.
            var product = (IfcProduct)Model.Instances.New(objectClass);
            product.Name = name;
            product.GlobalId = globalId.Value;
            return product;
        }

        /// <summary>
        /// Создает построитель указанного продукта.
        /// </summary>
        /// <param name="product">Продукт модели.</param>
        /// <returns>Построитель модели продукта.</returns>
        protected override IfcProjectBuilder<IfcProduct, IfcFacetedBrep, IfcRepresentationMap, IfcPropertySet>.IfcProductBuilder NewProductBuilder(IfcProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            // Each call returns a new builder with its own lazily created relations; two builders
            // for the same product would create separate aggregation and containment entities.
            return new ProductBuilder(this, product);
        }

        /// <summary>
        /// Создает построитель для указанного типа <paramref name="objectType"/>.
        /// </summary>
        /// <param name="objectType">Тип объекта модели.</param>
        /// <returns>Построитель типа.</returns>
        protected override IfcProjectBuilder<IfcProduct, IfcFacetedBrep, IfcRepresentationMap, IfcPropertySet>.IfcTypeBuilder NewTypeBuilder(ObjectTypeDataTransferObject objectType)
        {
            Guard.ThrowIf.Argument.IsNull(objectType, nameof(objectType));
            // Only the builder is created here; the IFC type object itself waits until the first
            // occurrence is added.
            return new TypeBuilder(this, objectType);
        }

        /// <summary>
        /// Создает построитель для указанной системы.
        /// </summary>
        /// <param name="name">Имя системы в проекте.</param>
        /// <returns>Построитель системы.</returns>
        protected override IfcProjectBuilder<IfcProduct, IfcFacetedBrep, IfcRepresentationMap, IfcPropertySet>.IfcSystemBuilder NewSystemBuilder(string name)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            // The IfcSystem is created immediately, so it exists in the model even if no member is
            // ever added.
            var ifcSystem = New<IfcSystem>(system =>
            {
                system.Name = name;
            });
            return new SystemBuilder(this, ifcSystem);
        }

        /// <summary>
        /// Создает запись в указанном наборе свойств.
        /// </summary>
        /// <param name="propertySet">Набор свойств.</param>
        /// <returns>Запись в наборе свойств.</returns>
        protected override IfcProjectBuilder<IfcProduct, IfcFacetedBrep, IfcRepresentationMap, IfcPropertySet>.IfcPropertySetEntry NewPropertySetEntry(PropertySetDataTransferObject propertySet)
        {
            Guard.ThrowIf.Argument.IsNull(propertySet, nameof(propertySet));
            // The property set and its properties are written now; the relationship to objects is
            // created later by the entry on its first AddRelatedObject call.
            return new PropertySetEntry(this, CreateIfcPropertySet(propertySet));
        }

        /// <summary>
        /// Создает новый экземпляр для построения геометрии продукта модели.
        /// </summary>
        /// <returns>Построитель геометрии продукта модели.</returns>
        protected override IfcMeshBuilder<IfcFacetedBrep> NewMeshBuilder() => new MeshBuilders.IfcFacetedBrepBuilder(Model);

        /// <summary>
        /// Создает новое отображение в исходную точку для указанного элемента представления без учета цвета.
        /// </summary>
        /// <param name="item">Сеточная модель продукта.</param>
        /// <returns>Отображение модели продукта.</returns>
        protected override IfcRepresentationMap NewRepresentationMap(IfcFacetedBrep item)
        {
            // The same item can be passed twice and would then sit in two shape representations;
            // nothing here prevents it.
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            // The brep is wrapped in a "Body" shape representation of type Brep in the shared
            // context, which becomes the mapped representation of the map.
            IfcShapeRepresentation shape = New<IfcShapeRepresentation>(representation =>
            {
                representation.ContextOfItems = RepresentationContext;
                representation.RepresentationType = BrepRepresentationType;
                representation.RepresentationIdentifier = "Body";
                representation.Items.Add(item);
            });
            // The map's shape joins the shared layer as well, so both mapped geometry and its
            // instances are listed under "All Elements".
            Layer.AssignedItems.Add(shape);
            // Each map gets its own new origin point and placement rather than reusing the world
            // coordinate system, so the mapped geometry is defined around 0,0,0.
            IfcAxis2Placement3D mappingOrigin = CreateOriginPlacement();
            return New<IfcRepresentationMap>(map =>
            {
                map.MappedRepresentation = shape;
                map.MappingOrigin = mappingOrigin;
            });
        }

        #endregion
        #region Implementation of ITemplate

        /// <summary>
        /// Создает новый экземпляр класса модели IFC.
        /// </summary>
        /// <typeparam name="TEntity">Тип класса модели.</typeparam>
        /// <returns>Класс модели IFC.</returns>
        private TEntity New<TEntity>() where TEntity : IInstantiableEntity => Model.Instances.New<TEntity>();

        /// <summary>
        /// Создает новый экземпляр класса модели IFC.
        /// </summary>
        /// <typeparam name="TEntity">Тип класса модели.</typeparam>
        /// <param name="initialize">Делегат инициализации новой модели.</param>
        /// <returns>Класс модели IFC.</returns>
        private TEntity New<TEntity>(Action<TEntity> initialize) where TEntity : IInstantiableEntity => Model.Instances.New<TEntity>(initialize);

        #endregion
        /// <summary>
        /// Coordinates are appended in X, Y, Z order; the point is created empty first because the
        /// coordinate list is filled after New returns.
        /// </summary>
        private IfcCartesianPoint CreateCartesianPoint(in Position3DDataTransferObject position)
        {
            var point = New<IfcCartesianPoint>();
            point.Coordinates.Add(new IfcLengthMeasure(position.X));
            point.Coordinates.Add(new IfcLengthMeasure(position.Y));
            point.Coordinates.Add(new IfcLengthMeasure(position.Z));
            return point;
        }

        /// <summary>
        /// The ratios are copied as given and not normalised, which IFC directions allow; a zero
        /// vector would be written unchanged.
        /// </summary>
        private IfcDirection CreateDirection(in Position3DDataTransferObject ratios)
        {
            var direction = New<IfcDirection>();
            direction.DirectionRatios.Add(ratios.X);
            direction.DirectionRatios.Add(ratios.Y);
            direction.DirectionRatios.Add(ratios.Z);
            return direction;
        }

        /// <summary>
        /// Called lazily from TypeBuilder.AddOccurrence, so a type object is created only for types
        /// that have at least one occurrence.
        /// </summary>
        private IfcTypeObject CreateTypeObject(ObjectTypeDataTransferObject objectType)
        {
            // The resolver gets the class name from the data transfer object plus two types, and
            // the cast below requires the result to be an IfcTypeObject.
            Type objectClass = _objectClassTypeResolver.Resolve(objectType.IfcObjectClass.Name,
                typeof(IfcTypeProduct), typeof(IfcBuildingElementProxyType));

            var typeObject = (IfcTypeObject)Model.Instances.New(objectClass);
            typeObject.Name = objectType.TypeName;
            typeObject.GlobalId = objectType.IfcGlobalId.Value;
            // Each of the object type's property sets goes through the base class
            // GetOrCreatePropertySet, and the results are attached in the same order as in the
            // data transfer object.
            typeObject.HasPropertySets.AddRange(objectType.PropertySets.Select(GetOrCreatePropertySet));
            return typeObject;
        }

        /// <summary>
        /// Every property is converted inside the initializer, so by the time New returns the set
        /// holds all converted properties; a property set with no properties produces an empty
        /// named set.
        /// </summary>
        private IfcPropertySet CreateIfcPropertySet(PropertySetDataTransferObject propertySet) =>
            New<IfcPropertySet>(ifcPropertySet =>
            {
                ifcPropertySet.Name = propertySet.Name;
                var builder = new Ifc2X3PropertySetBuilder(Model, ifcPropertySet, _valueConverters);
                foreach (PropertyDataTransferObject property in propertySet.Properties)
                {
                    _propertyConverter.FromDataTransferObject(builder, property);
                }
            });

        /// <summary>
        /// Creates a fresh point and placement on each call; the world coordinate system and every
        /// representation map get their own pair.
        /// </summary>
        private IfcAxis2Placement3D CreateOriginPlacement()
        {
            var position = new Position3DDataTransferObject(0, 0, 0);
            IfcCartesianPoint origin = CreateCartesianPoint(position);
            return New<IfcAxis2Placement3D>(placement =>
            {
                placement.Location = origin;
            });
        }

        #region Nested types

        /// <summary>
        /// Links one property set to the products it describes through a single
        /// IfcRelDefinesByProperties, created on the first related object.
        /// </summary>
        private sealed class PropertySetEntry : IfcPropertySetEntry
        {
            private readonly Ifc2X3ProjectBuilder _projectBuilder;
            /// <summary>
            /// Null until the first AddRelatedObject call; an entry that never gets an object
            /// leaves the property set without any defining relationship.
            /// </summary>
            private IfcRelDefinesByProperties _definition;
            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="projectBuilder">Построитель проекта.</param>
            /// <param name="propertySet">Набор свойств.</param>
            public PropertySetEntry(Ifc2X3ProjectBuilder projectBuilder, IfcPropertySet propertySet) : base(propertySet)
            {
                Guard.ThrowIf.Argument.IsNull(projectBuilder, nameof(projectBuilder));
                Guard.ThrowIf.Argument.IsNull(propertySet, nameof(propertySet));
                _projectBuilder = projectBuilder;
            }
            #region Implementation of IfcPropertyGroupBuilder

            /// <summary>
            /// Назначет набор свойств указанному объекту.
            /// </summary>
            /// <param name="product">Продукт модели.</param>
            public override void AddRelatedObject(IfcProduct product)
            {
                // After the guard, the first call creates the relation with this entry's
                // PropertySet and caches it; each later call only appends the product to
                // RelatedObjects, and nothing stops the same product from being added twice.
                Guard.ThrowIf.Argument.IsNull(product, nameof(product));
                (_definition ??= _projectBuilder.New<IfcRelDefinesByProperties>(relation =>
                {
                    relation.RelatingPropertyDefinition = PropertySet;
                })).RelatedObjects.Add(product);
            }

            #endregion
        }

        /// <summary>
        /// Writes placement, geometry and structural relations for one product; the shape
        /// representation, aggregation and containment fields are each created at most once per
        /// builder and then reused.
        /// </summary>
        private sealed class ProductBuilder : IfcProductBuilder
        {
            private readonly Ifc2X3ProjectBuilder _projectBuilder;
            /// <summary>
            /// Null until the first mapped item; creating it also sets the product's
            /// Representation.
            /// </summary>
            private IfcShapeRepresentation _shapeRepresentation;
            private IfcRelAggregates _aggregation;
            private IfcRelContainedInSpatialStructure _containment;

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="projectBuilder">Построитель проекта.</param>
            /// <param name="product">Продукт модели.</param>
            public ProductBuilder(Ifc2X3ProjectBuilder projectBuilder, IfcProduct product) : base(projectBuilder, product)
            {
                Guard.ThrowIf.Argument.IsNull(projectBuilder, nameof(projectBuilder));
                Guard.ThrowIf.Argument.IsNull(product, nameof(product));
                _projectBuilder = projectBuilder;
            }
            #region Overrides of IfcProductBuilder

            /// <summary>
            /// Задает трансформацию элемента модели.
            /// </summary>
            /// <param name="transformation">Объект трансформации.</param>
            public override void SetPlacement(in TransformationDataTransferObject transformation)
            {
                // CreatePlacement keeps only the Z axis and X direction; IFC derives the Y axis
                // from them, so the Y axis in the transformation is not used for placement.
                IfcAxis2Placement3D relativePlacement = CreatePlacement(transformation);
                // The local placement has no PlacementRelTo, so under IFC rules it is placed in
                // the world coordinate system rather than relative to a parent product's
                // placement.
                Product.ObjectPlacement = _projectBuilder.New<IfcLocalPlacement>(placement =>
                {
                    placement.RelativePlacement = relativePlacement;
                });
            }

            /// <summary>
            /// Добавляет ссылку на указанное отображение в проект.
            /// </summary>
            /// <param name="mappingSource">Источник отображения.</param>
            /// <param name="style">Стиль отображаемого элемента.</param>
            /// <param name="transformation">Матрица трансформации.</param>
            protected override void AddMappedItem(IfcRepresentationMap mappingSource, IfcSurfaceStyleSpec style, in TransformationDataTransferObject transformation)
            {
                Guard.ThrowIf.Argument.IsNull(mappingSource, nameof(mappingSource));
                // Unlike placements, the mapping target uses all three axes from the
                // transformation, and it sets no scale, so the IFC default of 1 applies.
                IfcCartesianTransformationOperator3D mappingTarget = CreateTransformationOperator(transformation);
                var mappedItem = _projectBuilder.New<IfcMappedItem>(item =>
                {
                    item.MappingSource = mappingSource;
                    item.MappingTarget = mappingTarget;
                });
                // All mapped items of one product go into one shared "MappedRepresentation" shape,
                // created on the first call.
                GetOrCreateShapeRepresentation().Items.Add(mappedItem);
                // A full style chain is created for each mapped item, so identical styles on
                // several items are not shared.
                CreateStyledItem(mappedItem, style);
            }

            /// <summary>
            /// Добавляет указанную часть в состав объекта модели.
            /// </summary>
            /// <param name="part">Часть объекта модели.</param>
            public override void AddPart(IfcProduct part)
            {
                // The first part creates one IfcRelAggregates with this product as the whole;
                // later parts are appended to the same relation.
                Guard.ThrowIf.Argument.IsNull(part, nameof(part));
                (_aggregation ??= _projectBuilder.New<IfcRelAggregates>(relation =>
                {
                    relation.RelatingObject = Product;
                })).RelatedObjects.Add(part);
            }

            /// <summary>
            /// Добавляет элемент в пространственную структуру проекта.
            /// </summary>
            /// <param name="element">Элемент пространственной структуры проекта.</param>
            public override void AddElement(IfcProduct element)
            {
                // The first element creates one IfcRelContainedInSpatialStructure for this
                // product; later elements are appended to it.
                Guard.ThrowIf.Argument.IsNull(element, nameof(element));
                (_containment ??= _projectBuilder.New<IfcRelContainedInSpatialStructure>(relation =>
                    {
                        // This cast runs only when the relation is first created and throws
                        // InvalidCastException if the product is not a spatial structure element
                        // such as a site, building, storey or space.
                        relation.RelatingStructure = (IfcSpatialStructureElement) Product;
                    })).RelatedElements.Add(element);
            }

            #endregion
            private IfcShapeRepresentation GetOrCreateShapeRepresentation() => _shapeRepresentation ?? (_shapeRepresentation = CreateShapeRepresentation());

            /// <summary>
            /// Besides building the shape, this replaces Product.Representation with a new product
            /// definition shape holding only this shape; it runs once per builder because of the
            /// caching above.
            /// </summary>
            private IfcShapeRepresentation CreateShapeRepresentation()
            {
                IfcShapeRepresentation shape = _projectBuilder.New<IfcShapeRepresentation>(representation =>
                {
                    representation.ContextOfItems = _projectBuilder.RepresentationContext;
                    representation.RepresentationType = "MappedRepresentation";
                    representation.RepresentationIdentifier = "Body";
                });
                _projectBuilder.Layer.AssignedItems.Add(shape);
                Product.Representation = _projectBuilder.New<IfcProductDefinitionShape>(definition =>
                {
                    definition.Representations.Add(shape);
                });
                return shape;
            }

            /// <summary>
            /// Builds the chain colour, rendering, surface style, style assignment and styled item;
            /// the styled item refers to the representation item and is not stored, as the link
            /// exists only through its Item attribute.
            /// </summary>
            private void CreateStyledItem(IfcRepresentationItem item, IfcSurfaceStyleSpec styleSpec)
            {
                IfcColourRgb surfaceColour = _projectBuilder.New<IfcColourRgb>(colour =>
                {
                    colour.Red = styleSpec.Red;
                    colour.Green = styleSpec.Green;
                    colour.Blue = styleSpec.Blue;
                });
                IfcSurfaceStyleRendering rendering = _projectBuilder.New<IfcSurfaceStyleRendering>(style =>
                {
                    style.SurfaceColour = surfaceColour;
                    style.Transparency = styleSpec.Transparency;
                    // One Reflection value feeds both diffuse and specular factors; as
                    // IfcNormalisedRatioMeasure values they are expected in the range 0 to 1.
                    style.DiffuseColour = new IfcNormalisedRatioMeasure(styleSpec.Reflection);
                    style.SpecularColour = new IfcNormalisedRatioMeasure(styleSpec.Reflection);
                    style.ReflectanceMethod = IfcReflectanceMethodEnum.NOTDEFINED;
                });
                IfcSurfaceStyle surfaceStyle = _projectBuilder.New<IfcSurfaceStyle>(style =>
                {
                    // BOTH applies the style to both sides of each face, so faces with reversed
                    // orientation are still coloured.
                    style.Side = IfcSurfaceSide.BOTH;
                    style.Styles.Add(rendering);
                });
                IfcPresentationStyleAssignment styleAssignment = _projectBuilder.New<IfcPresentationStyleAssignment>(assignment =>
                {
                    assignment.Styles.Add(surfaceStyle);
                });
                _projectBuilder.New<IfcStyledItem>(styledItem =>
                {
                    styledItem.Item = item;
                    styledItem.Styles.Add(styleAssignment);
                });
            }

            /// <summary>
            /// Builds the operator for a mapped item from the transformation's position and its X,
            /// Y and Z axes, each as a new point or direction.
            /// </summary>
            private IfcCartesianTransformationOperator3D CreateTransformationOperator(in TransformationDataTransferObject transformation)
            {
                IfcCartesianPoint localOrigin = _projectBuilder.CreateCartesianPoint(transformation.Position);
                IfcDirection axis1 = _projectBuilder.CreateDirection(transformation.XAxis);
                IfcDirection axis2 = _projectBuilder.CreateDirection(transformation.YAxis);
                IfcDirection axis3 = _projectBuilder.CreateDirection(transformation.ZAxis);
                return _projectBuilder.New<IfcCartesianTransformationOperator3D>(transformationOperator =>
                {
                    transformationOperator.LocalOrigin = localOrigin;
                    transformationOperator.Axis1 = axis1;
                    transformationOperator.Axis2 = axis2;
                    transformationOperator.Axis3 = axis3;
                });
            }

            /// <summary>
            /// Builds a placement from the transformation's position, with ZAxis as Axis and XAxis
            /// as RefDirection.
            /// </summary>
            private IfcAxis2Placement3D CreatePlacement(in TransformationDataTransferObject transformation)
            {
                IfcCartesianPoint location = _projectBuilder.CreateCartesianPoint(transformation.Position);
                IfcDirection axis = _projectBuilder.CreateDirection(transformation.ZAxis);
                IfcDirection refDirection = _projectBuilder.CreateDirection(transformation.XAxis);
                return _projectBuilder.New<IfcAxis2Placement3D>(placement =>
                {
                    placement.Location = location;
                    placement.Axis = axis;
                    placement.RefDirection = refDirection;
                });
            }
        }

        /// <summary>
        /// Assigns products to one IfcSystem through a single IfcRelAssignsToGroup created on the
        /// first member.
        /// </summary>
        private sealed class SystemBuilder: IfcSystemBuilder
        {
            private readonly Ifc2X3ProjectBuilder _projectBuilder;
            private readonly IfcSystem _system;
            /// <summary>
            /// Null until the first member, so a system without members has no group assignment.
            /// </summary>
            private IfcRelAssignsToGroup _assignment;
            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="projectBuilder">Построитель проекта.</param>
            /// <param name="system">Модель системы.</param>
            public SystemBuilder(Ifc2X3ProjectBuilder projectBuilder, IfcSystem system)
            {
                Guard.ThrowIf.Argument.IsNull(projectBuilder, nameof(projectBuilder));
                Guard.ThrowIf.Argument.IsNull(system, nameof(system));
                _projectBuilder = projectBuilder;
                _system = system;
            }

            #region Overrides of IfcSystemBuilder

            /// <summary>
            /// Добавляет указанный член в систему.
            /// </summary>
            /// <param name="member">Объект модели.</param>
            protected override void AddMember(IfcProduct member)
            {
                Guard.ThrowIf.Argument.IsNull(member, nameof(member));
                (_assignment ??= _projectBuilder.New<IfcRelAssignsToGroup>(relation =>
                {
                    // The system is set as the group only when the relation is first created;
                    // later members are appended to RelatedObjects of the same relation.
                    relation.RelatingGroup = _system;
                })).RelatedObjects.Add(member);
            }

            #endregion
        }

        /// <summary>
        /// Creates the IFC type object and its IfcRelDefinesByType only when the first occurrence
        /// arrives, then reuses both for later occurrences.
        /// </summary>
        private sealed class TypeBuilder: IfcTypeBuilder
        {
            private readonly Ifc2X3ProjectBuilder _projectBuilder;
            private IfcTypeObject _typeObject;
            private IfcRelDefinesByType _definition;

            /// <summary>
            /// Инициализирует новый экземпляр класса.
            /// </summary>
            /// <param name="projectBuilder">Построитель проекта.</param>
            /// <param name="objectType">Описание типа элемента модели.</param>
            public TypeBuilder(Ifc2X3ProjectBuilder projectBuilder, ObjectTypeDataTransferObject objectType) : base(objectType)
            {
                Guard.ThrowIf.Argument.IsNull(projectBuilder, nameof(projectBuilder));
                Guard.ThrowIf.Argument.IsNull(objectType, nameof(objectType));
                _projectBuilder = projectBuilder;
            }

            /// <summary>
            /// Добавляет указанный элемент как вхождение в этот тип.
            /// </summary>
            /// <param name="occurrence">Вхождение типа объекта.</param>
            protected override void AddOccurrence(IfcProduct occurrence)
            {
                Guard.ThrowIf.Argument.IsNull(occurrence, nameof(occurrence));
                // The type object must exist before the relation is created, since the relation's
                // initializer captures it as RelatingType; later occurrences reuse both cached
                // objects.
                IfcTypeObject typeObject = _typeObject ?? (_typeObject = _projectBuilder.CreateTypeObject(ObjectType));
                (_definition ??= _projectBuilder.New<IfcRelDefinesByType>(relation =>
                {
                    relation.RelatingType = typeObject;
                })).RelatedObjects.Add(occurrence);
            }
        }

        #endregion
    }
}
