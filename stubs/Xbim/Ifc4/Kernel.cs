// Stand-in for Xbim.Ifc4.Kernel (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
// calls, with their STEP attribute positions (ISO 10303-21 records of the IFC schema).

using System;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.UtilityResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.SharedBldgServiceElements;
using Xbim.Ifc4.HvacDomain;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.PropertyResource;

namespace Xbim.Ifc4.Kernel
{
    [ExpressArity(4)]
    public abstract partial class IfcRoot : PersistEntity, IIfcRoot
    {
        /// <summary>
        /// This stub has no OwnerHistory property, so STEP attribute 2 is skipped here, unlike
        /// Xbim's IfcRoot, which exposes OwnerHistory at that position.
        /// </summary>
        [EntityAttribute(1)]
        public IfcGloballyUniqueId GlobalId { get; set; }

        [EntityAttribute(3)]
        public IfcLabel? Name { get; set; }

        [EntityAttribute(4)]
        public IfcText? Description { get; set; }
    }

    [ExpressArity(4)]
    public abstract partial class IfcObjectDefinition : IfcRoot, IIfcObjectDefinition;

    [ExpressArity(5)]
    public abstract partial class IfcObject : IfcObjectDefinition, IIfcObject
    {
        [EntityAttribute(5)]
        public IfcLabel? ObjectType { get; set; }
    }

    [ExpressArity(7)]
    public abstract partial class IfcProduct : IfcObject, IIfcProduct
    {
        [EntityAttribute(6)]
        public IIfcObjectPlacement? ObjectPlacement { get; set; }

        [EntityAttribute(7)]
        public IIfcProductRepresentation? Representation { get; set; }
    }

    [ExpressArity(9)]
    public abstract partial class IfcContext : IfcObjectDefinition, IIfcContext
    {
        [EntityAttribute(5)]
        public IfcLabel? ObjectType { get; set; }

        [EntityAttribute(6)]
        public IfcLabel? LongName { get; set; }

        [EntityAttribute(7)]
        public IfcLabel? Phase { get; set; }

        [EntityAttribute(8)]
        public IItemSet<IIfcRepresentationContext> RepresentationContexts { get; } = new ItemSet<IIfcRepresentationContext>();

        [EntityAttribute(9)]
        public IIfcUnitAssignment? UnitsInContext { get; set; }
    }

    [ExpressArity(9)]
    public partial class IfcProject : IfcContext, IIfcProject;

    [ExpressArity(5)]
    public partial class IfcGroup : IfcObject, IIfcGroup;

    [ExpressArity(6)]
    public partial class IfcTypeObject : IfcObjectDefinition, IIfcTypeObject
    {
        [EntityAttribute(5)]
        public IfcIdentifier? ApplicableOccurrence { get; set; }

        [EntityAttribute(6)]
        public IItemSet<IIfcPropertySetDefinition> HasPropertySets { get; } = new ItemSet<IIfcPropertySetDefinition>();
    }

    [ExpressArity(8)]
    public partial class IfcTypeProduct : IfcTypeObject, IIfcTypeProduct
    {
        [EntityAttribute(7)]
        public IItemSet<IIfcRepresentationMap> RepresentationMaps { get; } = new ItemSet<IIfcRepresentationMap>();

        [EntityAttribute(8)]
        public IfcLabel? Tag { get; set; }
    }

    [ExpressArity(4)]
    public abstract partial class IfcRelationship : IfcRoot, IIfcRelationship;

    [ExpressArity(6)]
    public partial class IfcRelAggregates : IfcRelationship, IIfcRelAggregates
    {
        [EntityAttribute(5)]
        public IIfcObjectDefinition RelatingObject { get; set; } = null!;

        [EntityAttribute(6)]
        public IItemSet<IIfcObjectDefinition> RelatedObjects { get; } = new ItemSet<IIfcObjectDefinition>();
    }

    [ExpressArity(7)]
    public partial class IfcRelAssignsToGroup : IfcRelationship, IIfcRelAssignsToGroup
    {
        /// <summary>
        /// This stub has no RelatedObjectsType, so STEP attribute 6 is skipped here, unlike Xbim's
        /// IfcRelAssignsToGroup, which exposes it there.
        /// </summary>
        [EntityAttribute(5)]
        public IItemSet<IIfcObjectDefinition> RelatedObjects { get; } = new ItemSet<IIfcObjectDefinition>();

        [EntityAttribute(7)]
        public IIfcGroup RelatingGroup { get; set; } = null!;
    }

    [ExpressArity(6)]
    public partial class IfcRelDefinesByProperties : IfcRelationship, IIfcRelDefinesByProperties
    {
        [EntityAttribute(5)]
        public IItemSet<IIfcObjectDefinition> RelatedObjects { get; } = new ItemSet<IIfcObjectDefinition>();

        [EntityAttribute(6)]
        public IIfcPropertySetDefinitionSelect RelatingPropertyDefinition { get; set; } = null!;
    }

    [ExpressArity(6)]
    public partial class IfcRelDefinesByType : IfcRelationship, IIfcRelDefinesByType
    {
        [EntityAttribute(5)]
        public IItemSet<IIfcObject> RelatedObjects { get; } = new ItemSet<IIfcObject>();

        [EntityAttribute(6)]
        public IIfcTypeObject RelatingType { get; set; } = null!;
    }

    [ExpressArity(4)]
    public abstract partial class IfcPropertySetDefinition : IfcRoot, IIfcPropertySetDefinition;

    [ExpressArity(5)]
    public partial class IfcPropertySet : IfcPropertySetDefinition, IIfcPropertySet
    {
        [EntityAttribute(5)]
        public IItemSet<IIfcProperty> HasProperties { get; } = new ItemSet<IIfcProperty>();
    }

    [ExpressArity(6)]
    public partial class IfcElementQuantity : IfcPropertySetDefinition, IIfcElementQuantity
    {
        /// <summary>
        /// This stub has no Quantities collection, so STEP attribute 6 is not exposed here, unlike
        /// Xbim's IfcElementQuantity.
        /// </summary>
        [EntityAttribute(5)]
        public IfcLabel? MethodOfMeasurement { get; set; }
    }
}
