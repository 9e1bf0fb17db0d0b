/*
 * Builds an IFC4 entity graph inside an xbim IfcStore for the generic project builder it derives
 * from. The constructor creates the single geometric representation context, an IfcProject that
 * owns it, and an IfcSite aggregated under the project, then exposes a site builder around that
 * site. The overridden factory methods create buildings, storeys, spaces, elements, systems,
 * property sets and representation maps when the base class asks for them. The nested builders
 * each create one relationship entity on first use and append every later related object to that
 * same relationship. Every entity is created through the shared Model, and every shape
 * representation joins the one lazily created presentation layer.
 */
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcImportTool.Xbim5.Export.MeshBuilders;
using Prisarix.Common.Guard;
using Xbim.Common;
using Xbim.Common.Step21;
using Xbim.Ifc;

using PlacementDataTransferObject =
	Eldeza.GraphicPrimitives.DTO.TransformationDataTransferObject;
using PropertyConvertersSchemaType =
	Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.ToIfc4ValueConvertersSchema;

using Cartesian = Xbim.Ifc4.GeometryResource.IfcCartesianPoint;
using CartesianTransform = Xbim.Ifc4.GeometryResource.IfcCartesianTransformationOperator3D;
using Direction = Xbim.Ifc4.GeometryResource.IfcDirection;
using Exceptions = Xbim.Common.Exceptions;
using Building = Xbim.Ifc4.ProductExtension.IfcBuilding;
using Group = Xbim.Ifc4.Kernel.IfcGroup;
using IfcObject = Xbim.Ifc4.Kernel.IfcObject;
using IfcProduct = Xbim.Ifc4.Kernel.IfcProduct;
using IfcShapeRepresentation = Xbim.Ifc4.RepresentationResource.IfcShapeRepresentation;
using IfcTypeObject = Xbim.Ifc4.Kernel.IfcTypeObject;
using PropertySet = Xbim.Ifc4.Kernel.IfcPropertySet;
using QuantitySet = Xbim.Ifc4.Kernel.IfcElementQuantity;
using Representation = Xbim.Ifc4.RepresentationResource.IfcRepresentation;
using RepresentationMap = Xbim.Ifc4.GeometryResource.IfcRepresentationMap;
using SpaceType = Xbim.Ifc4.Interfaces.IfcSpaceTypeEnum;
using Site = Xbim.Ifc4.ProductExtension.IfcSite;
using Space = Xbim.Ifc4.ProductExtension.IfcSpace;
using Storey = Xbim.Ifc4.ProductExtension.IfcBuildingStorey;
using StyledItem = Xbim.Ifc4.PresentationAppearanceResource.IfcStyledItem;
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;

namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders
{
	/// <summary>
	/// Represents an IFC builder that builds the ifc using an Xbim.Ifc4 model.
	/// </summary>
	[Localizable(false)]
	internal sealed class Ifc4ProjectBuilder
		: IfcProjectBuilder<IfcProduct, Xbim.Ifc4.GeometricModelResource.IfcTriangulatedFaceSet, RepresentationMap, PropertySet>
	{
		/// <summary>
		/// Representation type given to the shared geometry stored in representation maps; product
		/// shapes instead use "MappedRepresentation" and point to these maps.
		/// </summary>
		private const string TessellationRepresentationType = "Tessellation";
		private readonly PropertyConvertersSchemaType _valueConverters;
		private readonly IfcPropertyConverter _propertyConverter;
		/// <summary>
		/// Turns an IFC class name into a concrete xbim type, so elements and type objects can be
		/// created from a class name.
		/// </summary>
		private readonly IfcObjectClassTypeResolver _objectClassTypeResolver;
		/// <summary>
		/// Backing field for Layer; it stays null until the first shape representation is created.
		/// </summary>
		private Xbim.Ifc4.PresentationOrganizationResource.IfcPresentationLayerAssignment _layer;

		/// <summary>
		/// Initializes a new instance of the <see cref="Ifc4ProjectBuilder"/> class.
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="projectGuid">The project guid.</param>
		/// <param name="valueConverters">Instance of <see cref="PropertyConvertersSchemaType"/> that is used for converting property values to Ifc schema.</param>
		/// <param name="propertyConverter">Instance of <see cref="IfcPropertyConverter"/>.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="model"/> is <c>null</c>.<br/>
		/// -or- <br/>
		/// <paramref name="valueConverters"/> is <c>null</c>.<br/>
		/// -or- <br/>
		/// <paramref name="propertyConverter"/> is <c>null</c>.<br/>
		/// </exception>
		/// <exception cref="DowngradeException">
		/// <paramref name="model"/> does not support writing of data defined by Ifc4 schema.
		/// </exception>
		public Ifc4ProjectBuilder(IfcStore model, StringIfcGuid projectGuid, PropertyConvertersSchemaType valueConverters, IfcPropertyConverter propertyConverter)
		{
			ThrowIf.Argument.IsNull(model, nameof(model));
			ThrowIf.Argument.IsNull(valueConverters, nameof(valueConverters));
			ThrowIf.Argument.IsNull(propertyConverter, nameof(propertyConverter));
			// Checked before anything is written, so a model that cannot hold IFC4 data fails here
			// without partial entities being added to it.
			IfcModelSchemaGuard.ThrowIfNotWritableAs(model, XbimSchemaVersion.Ifc4);

			Model = model;
			_valueConverters = valueConverters;
			_propertyConverter = propertyConverter;
			_objectClassTypeResolver = new IfcObjectClassTypeResolver(model);

			// The context's world coordinate system sits at the origin (0,0,0) with default axes,
			// and every placement and mapped item below is expressed against it.
			Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D worldCoordinateSystem = CreateOriginPlacement();
			RepresentationContext = New<Xbim.Ifc4.RepresentationResource.IfcGeometricRepresentationContext>(context =>
			{
				context.ContextType = "Model";
				context.ContextIdentifier = "Building Model";
				context.CoordinateSpaceDimension = 3;
				// Geometric precision of 0.00001 in model length units, passed to viewers as the
				// tolerance for comparing coordinates.
				context.Precision = 1E-05d;
				context.WorldCoordinateSystem = worldCoordinateSystem;
			});
			// The project gets the caller's GUID and units from Initialize, and becomes the owner
			// of the one representation context used by all shapes.
			Xbim.Ifc4.Kernel.IfcProject project = New<Xbim.Ifc4.Kernel.IfcProject>(ifcProject =>
			{
				ifcProject.Initialize(ProjectUnits.SIUnitsUK);
				ifcProject.Name = "Project";
				ifcProject.GlobalId = projectGuid.Value;
				ifcProject.RepresentationContexts.Add(RepresentationContext);
			});
			Site site = New<Site>(ifcSite =>
			{
				// The site GlobalId is derived from the caller's project GUID together with the
				// text "Site", so projects with different GUIDs get different site identifiers.
				ifcSite.GlobalId = IfcGlobalIdCreator.CreateFromString(projectGuid.Value + "Site").Value;
				ifcSite.Name = "Site";
			});
			// Links the site under the project; the relationship is not kept because nothing else
			// is added to it.
			New<Xbim.Ifc4.Kernel.IfcRelAggregates>(relation =>
			{
				relation.RelatingObject = project;
				relation.RelatedObjects.Add(site);
			});
			// Site-level calls from the base class go through a ProductBuilder around the site, so
			// elements and parts added there use the same lazy relationships as any other product.
			SiteBuilder = new IfcSiteBuilder(new ProductBuilder(this, site));
		}

		#region Implementation of abstract methods of base class

		/// <summary><see cref="IIfcProjectBuilder.SiteBuilder"/></summary>
		public override IIfcSiteBuilder SiteBuilder { get; }

		#endregion Implementation of abstract methods of base class

		private IfcStore Model { get; }
		private Xbim.Ifc4.RepresentationResource.IfcGeometricRepresentationContext RepresentationContext { get; }

		/// <summary>
		/// Single presentation layer named "All Elements"; it is created on first read and then
		/// reused, so every shape representation lands in one layer and a model without shapes gets
		/// none.
		/// </summary>
		private Xbim.Ifc4.PresentationOrganizationResource.IfcPresentationLayerAssignment Layer
		{
			get
			{
				return _layer ?? (
					_layer = New<Xbim.Ifc4.PresentationOrganizationResource.IfcPresentationLayerAssignment>(layer =>
					{
						layer.Name = "All Elements";
					}));
			}
		}

		#region Implementation of IfcStructureBuilder

		protected override IfcProduct NewBuilding(StringIfcGuid globalId, string name)
		{
			// Only the name is checked; globalId is a value that is copied as it stands.
			ThrowIf.Argument.IsNull(name, nameof(name));
			return New<Building>(ifcBuilding =>
			{
				ifcBuilding.GlobalId = globalId.Value;
				ifcBuilding.Name = name;
			});
		}

		protected override IfcProduct NewStorey(StringIfcGuid globalId, string name, string longName, double elevation)
		{
			ThrowIf.Argument.IsNull(name, nameof(name));
			ThrowIf.Argument.IsNull(longName, nameof(longName));
			return New<Storey>(ifcStorey =>
			{
				ifcStorey.GlobalId = globalId.Value;
				ifcStorey.Name = name;
				ifcStorey.LongName = longName;
				ifcStorey.Elevation = elevation;
			});
		}

		protected override IfcProduct NewSpace(StringIfcGuid globalId, string name, string longName, double elevationWithFlooring)
		{
			ThrowIf.Argument.IsNull(name, nameof(name));
			ThrowIf.Argument.IsNull(longName, nameof(longName));
			return New<Space>(ifcSpace =>
			{
				ifcSpace.GlobalId = globalId.Value;
				ifcSpace.Name = name;
				ifcSpace.LongName = longName;
				// Each space created here is marked with the SPACE predefined type.
				ifcSpace.PredefinedType = SpaceType.SPACE;
				ifcSpace.ElevationWithFlooring = elevationWithFlooring;
			});
		}

		protected override IfcProduct NewElement(string ifcClassName, string name, StringIfcGuid globalId)
		{
			ThrowIf.Argument.IsNull(ifcClassName, nameof(ifcClassName));
			ThrowIf.Argument.IsNull(name, nameof(name));

			// The class name is resolved together with IfcProduct, IfcSpatialElement and
			// IfcBuildingElementProxy, and the result must derive from IfcProduct, or the cast
			// below throws InvalidCastException.
			Type type = _objectClassTypeResolver.Resolve(
				ifcClassName,
				typeof(IfcProduct),
				typeof(Xbim.Ifc4.ProductExtension.IfcSpatialElement),
				typeof(Xbim.Ifc4.SharedBldgElements.IfcBuildingElementProxy));

			// Creates the entity by runtime type, because the class is only known from the name
			// passed in.
			var entity = (IfcProduct)Model.Instances.New(type);
			entity.Name = name;
			entity.GlobalId = globalId.Value;

			return entity;
		}

		protected override IfcProjectBuilder<IfcProduct, Xbim.Ifc4.GeometricModelResource.IfcTriangulatedFaceSet, RepresentationMap, PropertySet>.IfcProductBuilder NewProductBuilder(IfcProduct product)
		{
			ThrowIf.Argument.IsNull(product, nameof(product));

			return new ProductBuilder(this, product);
		}

		protected override IfcProjectBuilder<IfcProduct, Xbim.Ifc4.GeometricModelResource.IfcTriangulatedFaceSet, RepresentationMap, PropertySet>.IfcTypeBuilder NewTypeBuilder(ObjectTypeDataTransferObject objectType)
		{
			ThrowIf.Argument.IsNull(objectType, nameof(objectType));

			return new TypeBuilder(this, objectType);
		}

		protected override IfcProjectBuilder<IfcProduct, Xbim.Ifc4.GeometricModelResource.IfcTriangulatedFaceSet, RepresentationMap, PropertySet>.IfcSystemBuilder NewSystemBuilder(string name)
		{
			ThrowIf.Argument.IsNull(name, nameof(name));
			// Systems are always written as IfcDistributionSystem; the builder returned keeps it
			// so members can be assigned to it.
			Xbim.Ifc4.SharedBldgServiceElements.IfcDistributionSystem system = New<Xbim.Ifc4.SharedBldgServiceElements.IfcDistributionSystem>(ifcSystem => ifcSystem.Name = name);
			return new SystemBuilder(this, system);
		}

		protected override IfcProjectBuilder<IfcProduct, Xbim.Ifc4.GeometricModelResource.IfcTriangulatedFaceSet, RepresentationMap, PropertySet>.IfcPropertySetEntry NewPropertySetEntry(PropertySetDataTransferObject propertySet)
		{
			ThrowIf.Argument.IsNull(propertySet, nameof(propertySet));

			// The property set is created in the model at once, even if no object is ever linked
			// to it through the entry.
			return new PropertySetEntry(this, CreateIfcPropertySet(propertySet));
		}

		protected override IfcMeshBuilder<Xbim.Ifc4.GeometricModelResource.IfcTriangulatedFaceSet> NewMeshBuilder()
		{
			return new Eldeza.IfcImportTool.Xbim5.Export.MeshBuilders.IfcTriangulatedFaceSetBuilder(Model);
		}

		/// <summary>
		/// Wraps one triangulated face set in a "Body" tessellation shape at the origin, so many
		/// products can reuse the same mesh through mapped items with their own transforms.
		/// </summary>
		protected override RepresentationMap NewRepresentationMap(Xbim.Ifc4.GeometricModelResource.IfcTriangulatedFaceSet item)
		{
			ThrowIf.Argument.IsNull(item, nameof(item));

			IfcShapeRepresentation shape = New<IfcShapeRepresentation>(representation =>
			{
				representation.ContextOfItems = RepresentationContext;
				representation.RepresentationType = TessellationRepresentationType;
				representation.RepresentationIdentifier = "Body";
				representation.Items.Add(item);
			});
			// The shared geometry shape goes into the same layer as the product shapes.
			Layer.AssignedItems.Add(shape);
			// A fresh origin placement is created for each map, so maps do not share an
			// IfcAxis2Placement3D entity.
			Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D placement = CreateOriginPlacement();
			return New<RepresentationMap>(map =>
			{
				map.MappedRepresentation = shape;
				map.MappingOrigin = placement;
			});
		}

		#endregion Implementation of IfcStructureBuilder

		#region Methods

		/// <summary>
		/// Thin helpers that create an entity in Model; the nested builders call them so that all
		/// entities come from this builder's model.
		/// </summary>
		private TEntity New<TEntity>()
			where TEntity : IInstantiableEntity
		{
			return Model.Instances.New<TEntity>();
		}

		private TEntity New<TEntity>(Action<TEntity> initialize)
			where TEntity : IInstantiableEntity
		{
			return Model.Instances.New(initialize);
		}

		/// <summary>
		/// Writes the coordinates in X, Y, Z order; position (1, 2, 3) yields an IfcCartesianPoint
		/// with Coordinates [1, 2, 3].
		/// </summary>
		private Cartesian CreateCartesianPoint(in Position3DDataTransferObject position)
		{
			Cartesian cartesian = New<Cartesian>();
			cartesian.Coordinates.Add(position.X);
			cartesian.Coordinates.Add(position.Y);
			cartesian.Coordinates.Add(position.Z);
			return cartesian;
		}

		/// <summary>
		/// Copies the three ratios without normalising them; IFC direction ratios need not have
		/// unit length.
		/// </summary>
		private Direction CreateDirection(in Position3DDataTransferObject ratios)
		{
			Direction direction = New<Direction>();
			direction.DirectionRatios.Add(ratios.X);
			direction.DirectionRatios.Add(ratios.Y);
			direction.DirectionRatios.Add(ratios.Z);
			return direction;
		}

		/// <summary>
		/// Called by TypeBuilder only when its first occurrence is added, so a type that no product
		/// uses is never written.
		/// </summary>
		private IfcTypeObject CreateTypeObject(ObjectTypeDataTransferObject objectType)
		{
			// The class name from the data object is resolved with IfcTypeProduct and
			// IfcBuildingElementProxyType; the result is cast to IfcTypeObject below.
			Type type = _objectClassTypeResolver.Resolve(
				objectType.IfcObjectClass.Name,
				typeof(Xbim.Ifc4.Kernel.IfcTypeProduct),
				typeof(Xbim.Ifc4.SharedBldgElements.IfcBuildingElementProxyType));

			var entity = (IfcTypeObject)Model.Instances.New(type);
			entity.Name = objectType.TypeName;
			entity.GlobalId = objectType.IfcGlobalId.Value;
			// Each property set from the data object is passed to GetOrCreatePropertySet and the
			// results are attached to the type through HasPropertySets.
			entity.HasPropertySets.AddRange(
				objectType.PropertySets.Select(propertySet => GetOrCreatePropertySet(propertySet)));

			return entity;
		}

		/// <summary>
		/// The name is set and the properties are filled in inside the initializer, so the set is
		/// complete when New returns it.
		/// </summary>
		private PropertySet CreateIfcPropertySet(PropertySetDataTransferObject propertySet)
		{
			return New<Xbim.Ifc4.Kernel.IfcPropertySet>(ifcPropertySet =>
			{
				ifcPropertySet.Name = propertySet.Name;
				// One property builder is shared by all properties of this set; each data object
				// is handed to the property converter, which writes through that builder.
				var builder = new Ifc4PropertySetBuilder(Model, ifcPropertySet, _valueConverters);
				foreach (PropertyDataTransferObject propertyDto in propertySet.Properties)
				{
					_propertyConverter.FromDataTransferObject(builder, propertyDto);
				}
			});
		}

		/// <summary>
		/// Returns a placement with location (0, 0, 0) and no axis or reference direction, so IFC
		/// uses the default axes for it.
		/// </summary>
		private Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D CreateOriginPlacement()
		{
			Position3DDataTransferObject originDto = new(0, 0, 0);
			var origin = CreateCartesianPoint(originDto);
			return New<Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D>(placement => placement.Location = origin);
		}

		#endregion Methods

		/// <summary>
		/// Links one property set to products; the first AddRelatedObject creates a single
		/// IfcRelDefinesByProperties, and later calls add products to it, so one set never gets
		/// several relationships.
		/// </summary>
		private sealed class PropertySetEntry :
			IfcPropertySetEntry
		{
			private readonly Ifc4ProjectBuilder _projectBuilder;
			private Xbim.Ifc4.Kernel.IfcRelDefinesByProperties _definition;

			#region Constructors

			public PropertySetEntry(Ifc4ProjectBuilder projectBuilder, PropertySet propertySet)
				: base(propertySet)
			{
				ThrowIf.Argument.IsNull(projectBuilder, nameof(projectBuilder));
				ThrowIf.Argument.IsNull(propertySet, nameof(propertySet));
				_projectBuilder = projectBuilder;
			}

			#endregion Constructors

			#region Implementation of abstract members of IfcPropertySetEntry

			public override void AddRelatedObject(IfcProduct product)
			{
				ThrowIf.Argument.IsNull(product, nameof(product));

				// Lazily created, so a set with no related products gets no relationship entity.
				_definition ??= _projectBuilder.New<Xbim.Ifc4.Kernel.IfcRelDefinesByProperties>(relation => relation.RelatingPropertyDefinition = PropertySet);
				_definition.RelatedObjects.Add(product);
			}

			#endregion Implementation of abstract members of IfcPropertySetEntry
		}

		/// <summary>
		/// Builds placement, geometry, style and spatial relationships for one product, keeping one
		/// shape representation, one aggregation and one containment relationship per product.
		/// </summary>
		private sealed class ProductBuilder:
			IfcProductBuilder
		{
			private readonly Ifc4ProjectBuilder _projectBuilder;
			private IfcShapeRepresentation _shapeRepresentation;
			private Xbim.Ifc4.Kernel.IfcRelAggregates _aggregation;
			private Xbim.Ifc4.ProductExtension.IfcRelContainedInSpatialStructure _containment;

			#region Constructors

			public ProductBuilder(Ifc4ProjectBuilder projectBuilder, IfcProduct product)
				: base(projectBuilder, product)
			{
				ThrowIf.Argument.IsNull(projectBuilder, nameof(projectBuilder));
				ThrowIf.Argument.IsNull(product, nameof(product));
				_projectBuilder = projectBuilder;
			}

			#endregion Constructors

			#region Implementation of abstract members of IfcProductBuilder

			/// <summary>
			/// Each call creates a new local placement with no PlacementRelTo and replaces the
			/// product's ObjectPlacement; only the position and the X and Z axes of the
			/// transformation are used.
			/// </summary>
			public override void SetPlacement(in PlacementDataTransferObject transformation)
			{
				Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D relativePlacement = CreatePlacement(transformation);
				Product.ObjectPlacement =
					_projectBuilder.New<Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement>(placement => placement.RelativePlacement = relativePlacement);
			}

			/// <summary>
			/// Puts a shared representation map at the product's transform, adds it to the
			/// product's body shape, and styles that instance with the given surface colour.
			/// </summary>
			protected override void AddMappedItem(RepresentationMap mappingSource, IfcSurfaceStyleSpec style, in PlacementDataTransferObject transformation)
			{
				ThrowIf.Argument.IsNull(mappingSource, nameof(mappingSource));
				CartesianTransform mappingTarget = CreateTransformationOperator(transformation);
				var mappedItem = _projectBuilder.New<Xbim.Ifc4.GeometryResource.IfcMappedItem>(item =>
				{
					item.MappingSource = mappingSource;
					item.MappingTarget = mappingTarget;
				});
				// Every mapped item of a product goes into the same shape representation, which is
				// created on the first call.
				GetOrCreateShapeRepresentation().Items.Add(mappedItem);
				CreateStyledItem(mappedItem, style);
			}

			/// <summary>
			/// Every part added to this product shares one IfcRelAggregates whose RelatingObject is
			/// the product.
			/// </summary>
			public override void AddPart(IfcProduct part)
			{
				ThrowIf.Argument.IsNull(part, nameof(part));
				_aggregation ??= _projectBuilder.New<Xbim.Ifc4.Kernel.IfcRelAggregates>(relation => relation.RelatingObject = Product);
				_aggregation.RelatedObjects.Add(part);
			}

			public override void AddElement(IfcProduct element)
			{
				ThrowIf.Argument.IsNull(element, nameof(element));
				// The product is cast to IfcSpatialElement, so calling this on a non-spatial
				// product such as a wall throws InvalidCastException; sites, buildings, storeys
				// and spaces pass.
				_containment ??= _projectBuilder.New<Xbim.Ifc4.ProductExtension.IfcRelContainedInSpatialStructure>(relation => relation.RelatingStructure = (Xbim.Ifc4.ProductExtension.IfcSpatialElement)Product);
				_containment.RelatedElements.Add(element);
			}

			#endregion Implementation of abstract members of IfcProductBuilder

			#region Methods

			private IfcShapeRepresentation GetOrCreateShapeRepresentation()
			{
				return _shapeRepresentation ?? (_shapeRepresentation = CreateShapeRepresentation());
			}

			/// <summary>
			/// Creates the product's body shape, adds it to the shared layer, and sets it as the
			/// product's only representation through a new IfcProductDefinitionShape.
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
				// Overwrites any Representation the product had before, which is why
				// GetOrCreateShapeRepresentation calls this only once per builder.
				Product.Representation = _projectBuilder.New<Xbim.Ifc4.RepresentationResource.IfcProductDefinitionShape>(definition => definition.Representations.Add(shape));
				return shape;
			}

			/// <summary>
			/// Builds colour, rendering, surface style and styled item as new entities on each
			/// call, so two items with equal styles get separate style entities.
			/// </summary>
			private void CreateStyledItem(Xbim.Ifc4.GeometryResource.IfcRepresentationItem item, IfcSurfaceStyleSpec styleSpec)
			{
				var surfaceColour =
					_projectBuilder.New<Xbim.Ifc4.PresentationAppearanceResource.IfcColourRgb>(colour =>
					{
						colour.Red = styleSpec.Red;
						colour.Green = styleSpec.Green;
						colour.Blue = styleSpec.Blue;
					});
				var rendering =
					_projectBuilder.New<Xbim.Ifc4.PresentationAppearanceResource.IfcSurfaceStyleRendering>(style =>
					{
						style.SurfaceColour = surfaceColour;
						style.Transparency = styleSpec.Transparency;
						// The same reflection value is used as a normalised ratio for both diffuse
						// and specular colour, so it is expected between 0 and 1.
						style.DiffuseColour = new Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure(styleSpec.Reflection);
						style.SpecularColour = new Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure(styleSpec.Reflection);
						style.ReflectanceMethod = Xbim.Ifc4.Interfaces.IfcReflectanceMethodEnum.NOTDEFINED;
					});
				var surfaceStyle =
					_projectBuilder.New<Xbim.Ifc4.PresentationAppearanceResource.IfcSurfaceStyle>(style =>
					{
						// Both sides of the surface are styled, so faces look the same whichever
						// way their normals point.
						style.Side = Xbim.Ifc4.Interfaces.IfcSurfaceSide.BOTH;
						style.Styles.Add(rendering);
					});
				_projectBuilder.New<StyledItem>(styledItem =>
				{
					styledItem.Item = item;
					styledItem.Styles.Add(surfaceStyle);
				});
			}

			/// <summary>
			/// Builds a full 3D operator from the transformation's position and all three axes, so
			/// mapped geometry can be rotated and, through the axis lengths, scaled per instance.
			/// </summary>
			private CartesianTransform CreateTransformationOperator(in PlacementDataTransferObject transformation)
			{
				Cartesian localOrigin = _projectBuilder.CreateCartesianPoint(transformation.Position);
				Direction axis1 = _projectBuilder.CreateDirection(transformation.XAxis);
				Direction axis2 = _projectBuilder.CreateDirection(transformation.YAxis);
				Direction axis3 = _projectBuilder.CreateDirection(transformation.ZAxis);
				return _projectBuilder.New<CartesianTransform>(transformationOperator =>
				{
					transformationOperator.LocalOrigin = localOrigin;
					transformationOperator.Axis1 = axis1;
					transformationOperator.Axis2 = axis2;
					transformationOperator.Axis3 = axis3;
				});
			}

			/// <summary>
			/// IfcAxis2Placement3D takes only Z as Axis and X as RefDirection; IFC derives Y from
			/// them, so YAxis of the transformation is ignored here.
			/// </summary>
			private Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D CreatePlacement(in PlacementDataTransferObject transformation)
			{
				var location = _projectBuilder.CreateCartesianPoint(transformation.Position);
				var axis = _projectBuilder.CreateDirection(transformation.ZAxis);
				var refDirection = _projectBuilder.CreateDirection(transformation.XAxis);
				return _projectBuilder.New<Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D>(placement =>
				{
					placement.Location = location;
					placement.Axis = axis;
					placement.RefDirection = refDirection;
				});
			}

			#endregion Methods
		}

		/// <summary>
		/// Collects products into one distribution system through a single IfcRelAssignsToGroup
		/// that is created on the first member.
		/// </summary>
		private sealed class SystemBuilder :
			IfcSystemBuilder
		{
			private readonly Ifc4ProjectBuilder _projectBuilder;
			private readonly Xbim.Ifc4.SharedBldgServiceElements.IfcDistributionSystem _system;
			private Xbim.Ifc4.Kernel.IfcRelAssignsToGroup _assignment;

			#region Constructors

			public SystemBuilder(Ifc4ProjectBuilder projectBuilder, Xbim.Ifc4.SharedBldgServiceElements.IfcDistributionSystem system)
			{
				ThrowIf.Argument.IsNull(projectBuilder, nameof(projectBuilder));
				ThrowIf.Argument.IsNull(system, nameof(system));
				_projectBuilder = projectBuilder;
				_system = system;
			}

			#endregion Constructors

			#region Implementation of abstract methods of IfcSystemBuilder

			protected override void AddMember(IfcProduct member)
			{
				ThrowIf.Argument.IsNull(member, nameof(member));
				// Without lazy creation a system with no members would get an empty assignment
				// relationship.
				_assignment ??= _projectBuilder.New<Xbim.Ifc4.Kernel.IfcRelAssignsToGroup>(relation => relation.RelatingGroup = _system);
				_assignment.RelatedObjects.Add(member);
			}

			#endregion Implementation of abstract methods of IfcSystemBuilder
		}

		/// <summary>
		/// Writes the type object and one IfcRelDefinesByType together when the first occurrence
		/// arrives, then adds every later occurrence to that relationship.
		/// </summary>
		private sealed class TypeBuilder :
			IfcTypeBuilder
		{
			private readonly Ifc4ProjectBuilder _projectBuilder;
			private IfcTypeObject _typeObject;
			private Xbim.Ifc4.Kernel.IfcRelDefinesByType _definition;

			#region Constructors

			public TypeBuilder(Ifc4ProjectBuilder projectBuilder, ObjectTypeDataTransferObject objectType)
				: base(objectType)
			{
				ThrowIf.Argument.IsNull(projectBuilder, nameof(projectBuilder));
				ThrowIf.Argument.IsNull(objectType, nameof(objectType));
				_projectBuilder = projectBuilder;
			}

			#endregion Constructors

			#region Implementation of abstract methods of IfcTypeBuilder

			protected override void AddOccurrence(IfcProduct occurrence)
			{
				ThrowIf.Argument.IsNull(occurrence, nameof(occurrence));
				// The type object is cached, so CreateTypeObject runs at most once per builder and
				// all occurrences share one type entity.
				IfcTypeObject typeObject = _typeObject ?? (_typeObject = _projectBuilder.CreateTypeObject(ObjectType));
				_definition ??=
					_projectBuilder.New<Xbim.Ifc4.Kernel.IfcRelDefinesByType>(relation => relation.RelatingType = typeObject);
				_definition.RelatedObjects.Add(occurrence);
			}

			#endregion Implementation of abstract methods of IfcTypeBuilder
		}
	}
}
