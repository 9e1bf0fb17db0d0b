// Stand-in for Xbim.Ifc4.PresentationAppearanceResource (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
// calls, with their STEP attribute positions (ISO 10303-21 records of the IFC schema).

using System;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.UtilityResource;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.SharedBldgServiceElements;
using Xbim.Ifc4.HvacDomain;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.PropertyResource;

namespace Xbim.Ifc4.PresentationAppearanceResource
{
    [ExpressArity(1)]
    public abstract partial class IfcPresentationStyle : PersistEntity, IIfcPresentationStyle
    {
        [EntityAttribute(1)]
        public IfcLabel? Name { get; set; }
    }

    [ExpressArity(3)]
    public partial class IfcSurfaceStyle : IfcPresentationStyle, IIfcSurfaceStyle
    {
        [EntityAttribute(2)]
        public IfcSurfaceSide Side { get; set; }

        [EntityAttribute(3)]
        public IItemSet<IIfcSurfaceStyleElementSelect> Styles { get; } = new ItemSet<IIfcSurfaceStyleElementSelect>();
    }

    [ExpressArity(2)]
    public partial class IfcSurfaceStyleShading : PersistEntity, IIfcSurfaceStyleShading
    {
        [EntityAttribute(1)]
        public IIfcColourRgb SurfaceColour { get; set; } = null!;

        [EntityAttribute(2)]
        public IfcNormalisedRatioMeasure? Transparency { get; set; }
    }

    [ExpressArity(9)]
    public partial class IfcSurfaceStyleRendering : IfcSurfaceStyleShading, IIfcSurfaceStyleRendering
    {
        /// <summary>
        /// Attributes 4, 5, 6 and 8 have no properties in this stub, unlike Xbim's
        /// IfcSurfaceStyleRendering. These are TransmissionColour, DiffuseTransmissionColour,
        /// ReflectionColour and SpecularHighlight.
        /// </summary>
        [EntityAttribute(3)]
        public IIfcColourOrFactor? DiffuseColour { get; set; }

        [EntityAttribute(7)]
        public IIfcColourOrFactor? SpecularColour { get; set; }

        [EntityAttribute(9)]
        public IfcReflectanceMethodEnum ReflectanceMethod { get; set; }
    }

    [ExpressArity(3)]
    public partial class IfcStyledItem : IfcRepresentationItem, IIfcStyledItem
    {
        [EntityAttribute(1)]
        public IIfcRepresentationItem? Item { get; set; }

        [EntityAttribute(2)]
        public IItemSet<IIfcStyleAssignmentSelect> Styles { get; } = new ItemSet<IIfcStyleAssignmentSelect>();

        [EntityAttribute(3)]
        public IfcLabel? Name { get; set; }
    }

    [ExpressArity(1)]
    public abstract partial class IfcColourSpecification : PersistEntity, IIfcColourSpecification
    {
        [EntityAttribute(1)]
        public IfcLabel? Name { get; set; }
    }

    [ExpressArity(4)]
    public partial class IfcColourRgb : IfcColourSpecification, IIfcColourRgb
    {
        [EntityAttribute(2)]
        public IfcNormalisedRatioMeasure Red { get; set; }

        [EntityAttribute(3)]
        public IfcNormalisedRatioMeasure Green { get; set; }

        [EntityAttribute(4)]
        public IfcNormalisedRatioMeasure Blue { get; set; }
    }
}
