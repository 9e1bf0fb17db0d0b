// Stand-in for Xbim.Ifc4.Interfaces (Xbim toolkit, not served): the entity interfaces the IFC helper (Eldeza.IfcImportTool.Xbim5)
// calls, with their STEP attribute positions (ISO 10303-21 records of the IFC schema).

using System;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.UtilityResource;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcRoot : IPersistEntity
    {
        /// <summary>
        /// Xbim's IIfcRoot also carries OwnerHistory, but this stub offers only these three
        /// members. No interface here declares Xbim's inverse attributes (IsDecomposedBy,
        /// IsDefinedBy, ContainsElements, HasOpenings and the like), so relations can be found only
        /// by walking the IIfcRel* objects.
        /// </summary>
        IfcGloballyUniqueId GlobalId { get; }
        IfcLabel? Name { get; }
        IfcText? Description { get; }
    }

    public partial interface IIfcObjectDefinition : IIfcRoot;

    public partial interface IIfcObject : IIfcObjectDefinition
    {
        IfcLabel? ObjectType { get; }
    }

    public partial interface IIfcProduct : IIfcObject
    {
        IIfcObjectPlacement? ObjectPlacement { get; }
        IIfcProductRepresentation? Representation { get; }
    }

    public partial interface IIfcContext : IIfcObjectDefinition
    {
        IfcLabel? ObjectType { get; }
        IfcLabel? LongName { get; }
        IfcLabel? Phase { get; }
        IItemSet<IIfcRepresentationContext> RepresentationContexts { get; }
        IIfcUnitAssignment? UnitsInContext { get; }
    }

    public partial interface IIfcProject : IIfcContext;

    public partial interface IIfcGroup : IIfcObject;

    public partial interface IIfcTypeObject : IIfcObjectDefinition
    {
        IfcIdentifier? ApplicableOccurrence { get; }
        IItemSet<IIfcPropertySetDefinition> HasPropertySets { get; }
    }

    public partial interface IIfcTypeProduct : IIfcTypeObject
    {
        IItemSet<IIfcRepresentationMap> RepresentationMaps { get; }
        IfcLabel? Tag { get; }
    }

    public partial interface IIfcRelationship : IIfcRoot;

    public partial interface IIfcRelAggregates : IIfcRelationship
    {
        IIfcObjectDefinition RelatingObject { get; }
        IItemSet<IIfcObjectDefinition> RelatedObjects { get; }
    }

    public partial interface IIfcRelAssignsToGroup : IIfcRelationship
    {
        /// <summary>
        /// Xbim's IIfcRelAssignsToGroup also has RelatedObjectsType from IIfcRelAssigns. This stub
        /// lacks it and has no IIfcRelAssigns level between this interface and IIfcRelationship.
        /// </summary>
        IItemSet<IIfcObjectDefinition> RelatedObjects { get; }
        IIfcGroup RelatingGroup { get; }
    }

    public partial interface IIfcRelDefinesByProperties : IIfcRelationship
    {
        IItemSet<IIfcObjectDefinition> RelatedObjects { get; }
        IIfcPropertySetDefinitionSelect RelatingPropertyDefinition { get; }
    }

    public partial interface IIfcRelDefinesByType : IIfcRelationship
    {
        IItemSet<IIfcObject> RelatedObjects { get; }
        IIfcTypeObject RelatingType { get; }
    }

    public partial interface IIfcPropertySetDefinition : IIfcRoot, IIfcPropertySetDefinitionSelect;

    public partial interface IIfcPropertySet : IIfcPropertySetDefinition
    {
        IItemSet<IIfcProperty> HasProperties { get; }
    }

    public partial interface IIfcElementQuantity : IIfcPropertySetDefinition
    {
        /// <summary>
        /// Unlike Xbim, IIfcElementQuantity here has no Quantities set, so the quantities an
        /// element quantity holds cannot be read through this stub.
        /// </summary>
        IfcLabel? MethodOfMeasurement { get; }
    }

    public partial interface IIfcElement : IIfcProduct
    {
        IfcIdentifier? Tag { get; }
    }

    public partial interface IIfcBuildingElement : IIfcElement;

    public partial interface IIfcFeatureElement : IIfcElement;

    public partial interface IIfcFeatureElementSubtraction : IIfcFeatureElement;

    public partial interface IIfcOpeningElement : IIfcFeatureElementSubtraction;

    public partial interface IIfcRelVoidsElement : IIfcRelationship
    {
        IIfcElement RelatingBuildingElement { get; }
        IIfcFeatureElementSubtraction RelatedOpeningElement { get; }
    }

    public partial interface IIfcRelFillsElement : IIfcRelationship
    {
        IIfcOpeningElement RelatingOpeningElement { get; }
        IIfcElement RelatedBuildingElement { get; }
    }

    public partial interface IIfcSpatialElement : IIfcProduct
    {
        IfcLabel? LongName { get; }
    }

    public partial interface IIfcSpatialStructureElement : IIfcSpatialElement
    {
        IfcElementCompositionEnum? CompositionType { get; }
    }

    public partial interface IIfcSite : IIfcSpatialStructureElement;

    public partial interface IIfcBuilding : IIfcSpatialStructureElement;

    public partial interface IIfcBuildingStorey : IIfcSpatialStructureElement
    {
        IfcLengthMeasure? Elevation { get; }
    }

    public partial interface IIfcSpace : IIfcSpatialStructureElement
    {
        IfcSpaceTypeEnum? PredefinedType { get; }
        IfcLengthMeasure? ElevationWithFlooring { get; }
    }

    public partial interface IIfcRelContainedInSpatialStructure : IIfcRelationship
    {
        IItemSet<IIfcProduct> RelatedElements { get; }
        IIfcSpatialElement RelatingStructure { get; }
    }

    public partial interface IIfcSystem : IIfcGroup;

    public partial interface IIfcElementType : IIfcTypeProduct
    {
        IfcLabel? ElementType { get; }
    }

    public partial interface IIfcBuildingElementProxy : IIfcBuildingElement;

    public partial interface IIfcBuildingElementProxyType : IIfcElementType;

    public partial interface IIfcDistributionSystem : IIfcSystem
    {
        /// <summary>
        /// Xbim's IIfcDistributionSystem also exposes PredefinedType, which this stub lacks.
        /// Likewise, the proxy, proxy type and duct segment interfaces here have no PredefinedType.
        /// </summary>
        IfcLabel? LongName { get; }
    }

    public partial interface IIfcDistributionElement : IIfcElement;

    public partial interface IIfcDistributionFlowElement : IIfcDistributionElement;

    public partial interface IIfcFlowSegment : IIfcDistributionFlowElement;

    public partial interface IIfcDuctSegment : IIfcFlowSegment;

    public partial interface IIfcObjectPlacement : IPersistEntity;

    public partial interface IIfcLocalPlacement : IIfcObjectPlacement
    {
        IIfcObjectPlacement? PlacementRelTo { get; }
        IIfcAxis2Placement RelativePlacement { get; }
    }

    public partial interface IIfcRepresentationItem : IPersistEntity, IIfcLayeredItem;

    public partial interface IIfcGeometricRepresentationItem : IIfcRepresentationItem;

    public partial interface IIfcCartesianPoint : IIfcGeometricRepresentationItem
    {
        IItemSet<IfcLengthMeasure> Coordinates { get; }
    }

    public partial interface IIfcDirection : IIfcGeometricRepresentationItem
    {
        IItemSet<IfcReal> DirectionRatios { get; }
    }

    public partial interface IIfcPlacement : IIfcGeometricRepresentationItem
    {
        IIfcCartesianPoint Location { get; }
    }

    public partial interface IIfcAxis2Placement3D : IIfcPlacement, IIfcAxis2Placement
    {
        IIfcDirection? Axis { get; }
        IIfcDirection? RefDirection { get; }
    }

    public partial interface IIfcAxis2Placement2D : IIfcPlacement, IIfcAxis2Placement
    {
        IIfcDirection? RefDirection { get; }
    }

    public partial interface IIfcCartesianTransformationOperator : IIfcGeometricRepresentationItem
    {
        IIfcDirection? Axis1 { get; }
        IIfcDirection? Axis2 { get; }
        IIfcCartesianPoint LocalOrigin { get; }
        IfcReal? Scale { get; }
    }

    public partial interface IIfcCartesianTransformationOperator3D : IIfcCartesianTransformationOperator
    {
        IIfcDirection? Axis3 { get; }
    }

    public partial interface IIfcMappedItem : IIfcRepresentationItem
    {
        IIfcRepresentationMap MappingSource { get; }
        IIfcCartesianTransformationOperator MappingTarget { get; }
    }

    public partial interface IIfcRepresentationMap : IPersistEntity
    {
        IIfcAxis2Placement MappingOrigin { get; }
        IIfcRepresentation MappedRepresentation { get; }
    }

    public partial interface IIfcTessellatedItem : IIfcGeometricRepresentationItem;

    public partial interface IIfcTessellatedFaceSet : IIfcTessellatedItem
    {
        IIfcCartesianPointList3D Coordinates { get; }
    }

    public partial interface IIfcTriangulatedFaceSet : IIfcTessellatedFaceSet
    {
        /// <summary>
        /// As in the class stub, Normals and PnIndex, which Xbim's IIfcTriangulatedFaceSet has, are
        /// absent here.
        /// </summary>
        bool? Closed { get; }
        IItemSet<IItemSet<IfcPositiveInteger>> CoordIndex { get; }
    }

    public partial interface IIfcCartesianPointList : IIfcGeometricRepresentationItem;

    public partial interface IIfcCartesianPointList3D : IIfcCartesianPointList
    {
        IItemSet<IItemSet<IfcLengthMeasure>> CoordList { get; }
    }

    public partial interface IIfcSolidModel : IIfcGeometricRepresentationItem;

    public partial interface IIfcSweptAreaSolid : IIfcSolidModel
    {
        IIfcProfileDef SweptArea { get; }
        IIfcAxis2Placement3D? Position { get; }
    }

    public partial interface IIfcExtrudedAreaSolid : IIfcSweptAreaSolid
    {
        IIfcDirection ExtrudedDirection { get; }
        IfcPositiveLengthMeasure Depth { get; }
    }

    public partial interface IIfcProfileDef : IPersistEntity
    {
        IfcProfileTypeEnum ProfileType { get; }
        IfcLabel? ProfileName { get; }
    }

    public partial interface IIfcParameterizedProfileDef : IIfcProfileDef
    {
        IIfcAxis2Placement2D? Position { get; }
    }

    public partial interface IIfcRectangleProfileDef : IIfcParameterizedProfileDef
    {
        IfcPositiveLengthMeasure XDim { get; }
        IfcPositiveLengthMeasure YDim { get; }
    }

    public partial interface IIfcRepresentationContext : IPersistEntity
    {
        IfcLabel? ContextIdentifier { get; }
        IfcLabel? ContextType { get; }
    }

    public partial interface IIfcGeometricRepresentationContext : IIfcRepresentationContext
    {
        long CoordinateSpaceDimension { get; }
        double? Precision { get; }
        IIfcAxis2Placement WorldCoordinateSystem { get; }
        IIfcDirection? TrueNorth { get; }
    }

    public partial interface IIfcRepresentation : IPersistEntity, IIfcLayeredItem
    {
        IIfcRepresentationContext ContextOfItems { get; }
        IfcLabel? RepresentationIdentifier { get; }
        IfcLabel? RepresentationType { get; }
        IItemSet<IIfcRepresentationItem> Items { get; }
    }

    public partial interface IIfcShapeModel : IIfcRepresentation;

    public partial interface IIfcShapeRepresentation : IIfcShapeModel;

    public partial interface IIfcProductRepresentation : IPersistEntity
    {
        IfcLabel? Name { get; }
        IfcText? Description { get; }
        IItemSet<IIfcRepresentation> Representations { get; }
    }

    public partial interface IIfcProductDefinitionShape : IIfcProductRepresentation;

    public partial interface IIfcPresentationStyle : IPersistEntity, IIfcStyleAssignmentSelect
    {
        IfcLabel? Name { get; }
    }

    public partial interface IIfcSurfaceStyle : IIfcPresentationStyle
    {
        IfcSurfaceSide Side { get; }
        IItemSet<IIfcSurfaceStyleElementSelect> Styles { get; }
    }

    public partial interface IIfcSurfaceStyleShading : IPersistEntity, IIfcSurfaceStyleElementSelect
    {
        IIfcColourRgb SurfaceColour { get; }
        IfcNormalisedRatioMeasure? Transparency { get; }
    }

    public partial interface IIfcSurfaceStyleRendering : IIfcSurfaceStyleShading
    {
        /// <summary>
        /// Xbim's IIfcSurfaceStyleRendering also has TransmissionColour, DiffuseTransmissionColour,
        /// ReflectionColour and SpecularHighlight. This stub keeps only these two colours and the
        /// reflectance method.
        /// </summary>
        IIfcColourOrFactor? DiffuseColour { get; }
        IIfcColourOrFactor? SpecularColour { get; }
        IfcReflectanceMethodEnum ReflectanceMethod { get; }
    }

    public partial interface IIfcStyledItem : IIfcRepresentationItem
    {
        IIfcRepresentationItem? Item { get; }
        IItemSet<IIfcStyleAssignmentSelect> Styles { get; }
        IfcLabel? Name { get; }
    }

    public partial interface IIfcColourSpecification : IPersistEntity
    {
        IfcLabel? Name { get; }
    }

    public partial interface IIfcColourRgb : IIfcColourSpecification, IIfcColourOrFactor
    {
        IfcNormalisedRatioMeasure Red { get; }
        IfcNormalisedRatioMeasure Green { get; }
        IfcNormalisedRatioMeasure Blue { get; }
    }

    public partial interface IIfcPresentationLayerAssignment : IPersistEntity
    {
        IfcLabel Name { get; }
        IfcText? Description { get; }
        IItemSet<IIfcLayeredItem> AssignedItems { get; }
        IfcIdentifier? Identifier { get; }
    }

    public partial interface IIfcNamedUnit : IPersistEntity, IIfcUnit
    {
        /// <summary>
        /// Xbim's IIfcNamedUnit also has Dimensions, but here only UnitType is declared.
        /// </summary>
        IfcUnitEnum UnitType { get; }
    }

    public partial interface IIfcSIUnit : IIfcNamedUnit
    {
        IfcSIPrefix? Prefix { get; }
        IfcSIUnitName Name { get; }
    }

    public partial interface IIfcUnitAssignment : IPersistEntity
    {
        IItemSet<IIfcUnit> Units { get; }
    }

    public partial interface IIfcProperty : IPersistEntity
    {
        IfcIdentifier Name { get; }
        IfcText? Description { get; }
    }

    public partial interface IIfcSimpleProperty : IIfcProperty;

    public partial interface IIfcPropertySingleValue : IIfcSimpleProperty
    {
        IIfcValue? NominalValue { get; }
        IIfcUnit? Unit { get; }
    }

    public partial interface IIfcPropertyListValue : IIfcSimpleProperty
    {
        IItemSet<IIfcValue> ListValues { get; }
        IIfcUnit? Unit { get; }
    }
}
