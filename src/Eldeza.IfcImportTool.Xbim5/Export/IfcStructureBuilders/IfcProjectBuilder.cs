/*
 * Builds the IFC spatial tree of site, buildings, storeys, spaces and elements independently of
 * the IFC schema: subclasses create the concrete entities through the abstract factory methods,
 * and this class wires them together. Each Create call makes a product, wraps it in a
 * schema-specific IfcProductBuilder, sets its placement and returns a thin interface wrapper; a
 * parent's Add method later turns that wrapper back into the product with ToProduct. Meshes,
 * property sets and object types are kept in per-builder dictionaries keyed by their DTOs, so
 * equal DTOs share one representation map, one property set and one type builder. Room shapes are
 * built afresh for each space and not cached.
 */
using Eldeza.CommonValueObjects;
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;

using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.Geometry.Room;
using Prisarix.Common.Guard;
using Eldeza.IfcImportTool.Xbim5.Export.MeshBuilders;

namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders;

internal abstract class IfcProjectBuilder<TProduct, TShape, TRepresentationMap, TPropertySet> : IIfcProjectBuilder
    where TProduct : class
    where TShape : class
    where TRepresentationMap : class
    where TPropertySet : class
{
    /// <summary>
    /// Cache of representation maps per mesh DTO; reused by every AddShape call on any product of
    /// this project builder.
    /// </summary>
    private readonly Dictionary<MeshDataTransferObject, TRepresentationMap> _meshes = new();
    /// <summary>
    /// Cache of property set entries per DTO, so one set is shared and each product adding it only
    /// becomes another related object.
    /// </summary>
    private readonly Dictionary<PropertySetDataTransferObject, IfcPropertySetEntry> _propertySets = new();
    private readonly Dictionary<ObjectTypeDataTransferObject, IfcTypeBuilder> _types = new();
        
    public abstract IIfcSiteBuilder SiteBuilder { get; }
    protected abstract TProduct NewBuilding(StringIfcGuid globalId, string name);
    protected abstract TProduct NewStorey(StringIfcGuid globalId, string name, string longName, double elevation);
    protected abstract TProduct NewSpace(StringIfcGuid globalId, string name, string longName, double elevationWithFlooring);
    protected abstract TProduct NewElement(string ifcClassName, string name, StringIfcGuid globalId);
    protected abstract IfcProductBuilder NewProductBuilder(TProduct product);
    protected abstract IfcTypeBuilder NewTypeBuilder(ObjectTypeDataTransferObject objectType);
    protected abstract IfcSystemBuilder NewSystemBuilder(string name);
    protected abstract IfcPropertySetEntry NewPropertySetEntry(PropertySetDataTransferObject propertySet);
    protected abstract IfcMeshBuilder<TShape> NewMeshBuilder();
    protected abstract TRepresentationMap NewRepresentationMap(TShape item);

    public IIfcBuildingBuilder CreateBuilding(BuildingDto building, StringIfcGuid globalId, in TransformationDataTransferObject transformation)
    {
        Guard.ThrowIf.Argument.IsNull(building);
            
        var product = NewBuilding(globalId, building.Name);
        return new IfcBuildingBuilder(CreateProductBuilder(product, in transformation));
    }

    public IIfcStoreyBuilder CreateStorey(LevelDto level, StringIfcGuid globalId, in TransformationDataTransferObject transformation)
    {
        Guard.ThrowIf.Argument.IsNull(level);

        // The storey is named from level.Label, its long name comes from level.Name and its
        // elevation is the placement's Z, so a transformation at Z = 3.2 gives an elevation of
        // 3.2.
        var product = NewStorey(globalId, level.Label, level.Name, transformation.Position.Z);
        return new IfcStoreyBuilder(CreateProductBuilder(product, in transformation));
    }

    public IIfcSpaceBuilder CreateSpace(RoomDto room, StringIfcGuid globalId, in TransformationDataTransferObject transformation)
    {
        Guard.ThrowIf.Argument.IsNull(room);

        // The space's name is the room number and its long name the room name; the placement's Z
        // is passed as the elevation with flooring.
        var product = NewSpace(globalId, room.Number, room.Name, transformation.Position.Z);
        var productBuilder = CreateProductBuilder(product, in transformation);
        // Placement is set before the room shape is added; the shape is mapped with the identity
        // transformation, so it sits in the space's own placement.
        productBuilder.AddRoomShape(room);
        return new IfcSpaceBuilder(productBuilder);
    }

    public IIfcElementBuilder CreateElement(string ifcClassName, string name, StringIfcGuid globalId, in TransformationDataTransferObject transformation)
    {
        Guard.ThrowIf.Argument.IsNull(ifcClassName);
        Guard.ThrowIf.Argument.IsNull(name);

        var product = NewElement(ifcClassName, name, globalId);
        return new IfcElementBuilder(CreateProductBuilder(product, in transformation));
    }

    public IIfcSystemBuilder CreateSystem(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
            
        return NewSystemBuilder(name);
    }

    public IIfcTypeBuilder GetOrCreateType(ObjectTypeDataTransferObject objectType)
    {
        Guard.ThrowIf.Argument.IsNull(objectType);

        // Reuses the type builder stored for an equal object type DTO, creating it with
        // NewTypeBuilder through GetOrAdd, so all occurrences assigned through it meet one type.
        return _types.GetOrAdd(objectType, () => NewTypeBuilder(objectType));
    }

    /// <summary>
    /// Lets subclasses reach the shared property set entity for a DTO, creating its entry through
    /// the same cache that AddPropertySet uses.
    /// </summary>
    protected TPropertySet GetOrCreatePropertySet(PropertySetDataTransferObject propertySet)
    {
        Guard.ThrowIf.Argument.IsNull(propertySet);

        return GetOrCreatePropertySetEntry(propertySet).PropertySet;
    }

    private IfcProductBuilder CreateProductBuilder(TProduct product, in TransformationDataTransferObject transformation)
    {
        var productBuilder = NewProductBuilder(product);
        // Every product gets its placement here, right after creation and before it is wrapped or
        // given any shape.
        productBuilder.SetPlacement(in transformation);
        return productBuilder;
    }

    private IfcPropertySetEntry GetOrCreatePropertySetEntry(PropertySetDataTransferObject propertySet)
    {
        return _propertySets.GetOrAdd(propertySet, () => NewPropertySetEntry(propertySet));
    }

    private TRepresentationMap GetOrCreateRepresentationMap(MeshDataTransferObject mesh)
    {
        // The mesh is turned into a shape and a representation map through GetOrAdd, so a mesh DTO
        // equal to one already seen reuses that map rather than building the geometry again.
        return _meshes.GetOrAdd(mesh, () => NewRepresentationMap(BuildShape(mesh)));
    }

    private TShape BuildShape(MeshDataTransferObject mesh)
    {
        var meshBuilder = NewMeshBuilder();
        meshBuilder.AddMesh(mesh);
        return meshBuilder.Build();
    }
        
    /// <summary>
    /// Pairs a created property set with the schema-specific way of relating products to it;
    /// AddRelatedObject is called once for each product that adds the set.
    /// </summary>
    protected abstract class IfcPropertySetEntry
    {
        protected IfcPropertySetEntry(TPropertySet propertySet)
        {
            Guard.ThrowIf.Argument.IsNull(propertySet);

            PropertySet = propertySet;
        }
            
        public TPropertySet PropertySet { get; }
        public abstract void AddRelatedObject(TProduct product);
    }

    /// <summary>
    /// Wraps a building's product builder; storeys added here are attached as parts, not as
    /// contained elements.
    /// </summary>
    private sealed class IfcBuildingBuilder : IfcProductKindBuilder, IIfcBuildingBuilder
    {
        public IfcBuildingBuilder(IfcProductBuilder productBuilder) : base(productBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(productBuilder);
        }

        public void AddStorey(IIfcStoreyBuilder storey)
        {
            Guard.ThrowIf.Argument.IsNull(storey);

            var product = ToProduct(storey);
            ProductBuilder.AddPart(product);
        }

        /// <summary>
        /// Explicit interface member that forwards to the shared AddShape, so calls made through
        /// IIfcProductBuilder take the same path as direct calls.
        /// </summary>
        void IIfcProductBuilder.AddShape(MeshDataTransferObject mesh, Color color, in TransformationDataTransferObject transformation)
        {
            AddShape(mesh, color, in transformation);
        }
    }

    private sealed class IfcStoreyBuilder : IfcProductKindBuilder, IIfcStoreyBuilder
    {
        public IfcStoreyBuilder(IfcProductBuilder productBuilder) : base(productBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(productBuilder);
        }

        /// <summary>
        /// Elements go through AddElement while spaces go through AddPart; the subclass decides
        /// which IFC relation each of these creates.
        /// </summary>
        public void AddElement(IIfcElementBuilder element)
        {
            Guard.ThrowIf.Argument.IsNull(element);

            var product = ToProduct(element);
            ProductBuilder.AddElement(product);
        }

        public void AddSpace(IIfcSpaceBuilder space)
        {
            Guard.ThrowIf.Argument.IsNull(space);

            var product = ToProduct(space);
            ProductBuilder.AddPart(product);
        }

        void IIfcProductBuilder.AddShape(MeshDataTransferObject mesh, Color color, in TransformationDataTransferObject transformation)
        {
            AddShape(mesh, color, in transformation);
        }
    }

    private sealed class IfcSpaceBuilder : IfcProductKindBuilder, IIfcSpaceBuilder
    {
        public IfcSpaceBuilder(IfcProductBuilder productBuilder) : base(productBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(productBuilder);
        }

        void IIfcProductBuilder.AddShape(MeshDataTransferObject mesh, Color color, in TransformationDataTransferObject transformation)
        {
            AddShape(mesh, color, in transformation);
        }
    }

    private sealed class IfcElementBuilder : IfcProductKindBuilder, IIfcElementBuilder
    {
        public IfcElementBuilder(IfcProductBuilder productBuilder) : base(productBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(productBuilder);
        }

        /// <summary>
        /// Nests another element under this one through AddPart, the same call used for building,
        /// storey and space nesting.
        /// </summary>
        public void AddPart(IIfcElementBuilder part)
        {
            Guard.ThrowIf.Argument.IsNull(part);

            var product = ToProduct(part);
            ProductBuilder.AddPart(product);
        }

        void IIfcProductBuilder.AddShape(MeshDataTransferObject mesh, Color color, in TransformationDataTransferObject transformation)
        {
            AddShape(mesh, color, in transformation);
        }
    }

    /// <summary>
    /// Wraps the site's product builder, which subclasses supply through SiteBuilder; buildings and
    /// spaces are attached as parts and elements through AddElement.
    /// </summary>
    protected sealed class IfcSiteBuilder : IIfcSiteBuilder
    {
        private readonly IfcProductBuilder _productBuilder;
            
        public IfcSiteBuilder(IfcProductBuilder productBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(productBuilder);

            _productBuilder = productBuilder;
        }

        public void AddBuilding(IIfcBuildingBuilder building)
        {
            Guard.ThrowIf.Argument.IsNull(building);

            // Throws ArgumentException if the wrapper was not created by a project builder with
            // the same type arguments.
            var product = IfcProductKindBuilder.ToProduct(building);
            _productBuilder.AddPart(product);
        }

        public void AddSpace(IIfcSpaceBuilder space)
        {
            Guard.ThrowIf.Argument.IsNull(space);

            var product = IfcProductKindBuilder.ToProduct(space);
            _productBuilder.AddPart(product);
        }

        public void AddElement(IIfcElementBuilder element)
        {
            Guard.ThrowIf.Argument.IsNull(element);

            var product = IfcProductKindBuilder.ToProduct(element);
            _productBuilder.AddElement(product);
        }
    }

    /// <summary>
    /// Holds the object type DTO for a schema-specific type entity; AssignTo unwraps an element and
    /// hands its product to AddOccurrence.
    /// </summary>
    protected abstract class IfcTypeBuilder : IIfcTypeBuilder
    {
        protected IfcTypeBuilder(ObjectTypeDataTransferObject objectType)
        {
            Guard.ThrowIf.Argument.IsNull(objectType);
                
            ObjectType = objectType;
        }
            
        protected ObjectTypeDataTransferObject ObjectType { get; }
        protected abstract void AddOccurrence(TProduct occurrence);

        public void AssignTo(IIfcElementBuilder element)
        {
            Guard.ThrowIf.Argument.IsNull(element);

            var occurrence = IfcProductKindBuilder.ToProduct(element);
            AddOccurrence(occurrence);
        }
    }

    /// <summary>
    /// Unwraps each element added to a system and passes its product to the schema-specific
    /// AddMember.
    /// </summary>
    protected abstract class IfcSystemBuilder : IIfcSystemBuilder
    {
        public void AddElement(IIfcElementBuilder element)
        {
            Guard.ThrowIf.Argument.IsNull(element);

            var product = IfcProductKindBuilder.ToProduct(element);
            AddMember(product);
        }

        protected abstract void AddMember(TProduct member);
    }

    /// <summary>
    /// Schema-specific wrapper around one product entity; placement, parts, contained elements and
    /// mapped items are done by subclasses, while shape and property set caching go through the
    /// owning project builder.
    /// </summary>
    protected abstract class IfcProductBuilder
    {
        private readonly IfcProjectBuilder<TProduct, TShape, TRepresentationMap, TPropertySet> _projectBuilder;
            
        protected IfcProductBuilder(IfcProjectBuilder<TProduct, TShape, TRepresentationMap, TPropertySet> projectBuilder, TProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(projectBuilder);
            Guard.ThrowIf.Argument.IsNull(product);

            _projectBuilder = projectBuilder;
            Product = product;
        }

        public TProduct Product { get; }

        public abstract void SetPlacement(in TransformationDataTransferObject transformation);
        public abstract void AddPart(TProduct part);
        public abstract void AddElement(TProduct element);
            
        /// <summary>
        /// Subclasses attach one mapped item of the shared map with its own style and
        /// transformation to the product's representation.
        /// </summary>
        protected abstract void AddMappedItem(TRepresentationMap mappingSource, IfcSurfaceStyleSpec style, in TransformationDataTransferObject transformation);
            
        public void AddShape(MeshDataTransferObject mesh, Color color, in TransformationDataTransferObject transformation)
        {
            Guard.ThrowIf.Argument.IsNull(mesh);
            Guard.ThrowIf.Argument.IsNull(color);
                
            // The map comes from the project-wide cache while the style and transformation belong
            // to this call: placing one mesh twice with different colors yields one map and two
            // mapped items.
            var mappingSource = _projectBuilder.GetOrCreateRepresentationMap(mesh);
            var style = IfcSurfaceStyleSpec.From(color);
            AddMappedItem(mappingSource, style, in transformation);
        }

        public void AddRoomShape(RoomDto room)
        {
            Guard.ThrowIf.Argument.IsNull(room);

            var meshBuilder = _projectBuilder.NewMeshBuilder();
            // If the room cannot be meshed the space is left with no shape and no error is raised.
            if (!meshBuilder.TryAddRoom(room))
            {
                return;
            }

            // Room geometry is used once per space, so its map bypasses the mesh cache.
            var mappingSource = _projectBuilder.NewRepresentationMap(meshBuilder.Build());
            var style = IfcSurfaceStyleSpec.From(RoomGeometry.DefaultColor);
            var noTransformation = TransformationDataTransferObject.Identity;
            AddMappedItem(mappingSource, style, noTransformation);
        }

        public void AddPropertySet(PropertySetDataTransferObject propertySet)
        {
            Guard.ThrowIf.Argument.IsNull(propertySet);

            // The entry is shared by every product that adds an equal property set DTO; this only
            // adds the current product to it.
            _projectBuilder.GetOrCreatePropertySetEntry(propertySet).AddRelatedObject(Product);
        }
    }

    /// <summary>
    /// Common base of the building, storey, space and element wrappers; it holds the product
    /// builder that ToProduct unwraps.
    /// </summary>
    [Localizable(false)]
    private abstract class IfcProductKindBuilder : IIfcProductBuilder
    {
        protected IfcProductKindBuilder(IfcProductBuilder productBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(productBuilder);

            ProductBuilder = productBuilder;
        }

        protected IfcProductBuilder ProductBuilder { get; }

        public void AddShape(MeshDataTransferObject mesh, Color color, in TransformationDataTransferObject transformation)
        {
            Guard.ThrowIf.Argument.IsNull(mesh);
            Guard.ThrowIf.Argument.IsNull(color);

            ProductBuilder.AddShape(mesh, color, in transformation);
        }
            
        public void AddPropertySet(PropertySetDataTransferObject propertySet)
        {
            Guard.ThrowIf.Argument.IsNull(propertySet);

            ProductBuilder.AddPropertySet(propertySet);
        }

        /// <summary>
        /// Converts an interface wrapper handed in by a caller back to the product entity it wraps.
        /// </summary>
        public static TProduct ToProduct(IIfcProductBuilder productBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(productBuilder);

            // IfcProductKindBuilder is nested in a generic class, so each set of type arguments
            // has its own wrapper type; a wrapper from a builder with other type arguments, or any
            // other IIfcProductBuilder implementation, fails this check.
            if (productBuilder is not IfcProductKindBuilder builder)
            {
                throw new ArgumentException($"Product builder '{productBuilder.GetType().Name}' does not belong to a model of '{typeof(TProduct).Assembly.GetName().Name}'.", nameof(productBuilder));
            }

            return builder.ProductBuilder.Product;
        }

        /// <summary>
        /// Explicit interface member forwarding to the public AddShape, which in turn delegates to
        /// the product builder.
        /// </summary>
        void IIfcProductBuilder.AddShape(MeshDataTransferObject mesh, Color color, in TransformationDataTransferObject transformation)
        {
            AddShape(mesh, color, in transformation);
        }
    }
}
