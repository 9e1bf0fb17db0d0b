// Stand-in for Xbim.Ifc2x3.PresentationAppearanceResource (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
// calls, with their STEP attribute positions (ISO 10303-21 records of the IFC schema).

using System;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.PresentationOrganizationResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.PropertyResource;

namespace Xbim.Ifc2x3.PresentationAppearanceResource
{
    [ExpressArity(1)]
    public abstract partial class IfcPresentationStyle : PersistEntity, IfcPresentationStyleSelect
    {
        [EntityAttribute(1)]
        public IfcLabel? Name { get; set; }
    }

    [ExpressArity(3)]
    public partial class IfcSurfaceStyle : IfcPresentationStyle
    {
        [EntityAttribute(2)]
        public IfcSurfaceSide Side { get; set; }

        [EntityAttribute(3)]
        public IItemSet<IfcSurfaceStyleElementSelect> Styles { get; } = new ItemSet<IfcSurfaceStyleElementSelect>();
    }

    [ExpressArity(1)]
    public partial class IfcSurfaceStyleShading : PersistEntity, IfcSurfaceStyleElementSelect
    {
        [EntityAttribute(1)]
        public IfcColourRgb SurfaceColour { get; set; } = null!;
    }

    [ExpressArity(9)]
    public partial class IfcSurfaceStyleRendering : IfcSurfaceStyleShading
    {
        [EntityAttribute(2)]
        public IfcNormalisedRatioMeasure? Transparency { get; set; }

        [EntityAttribute(3)]
        public IfcColourOrFactor? DiffuseColour { get; set; }

        /// <summary>
        /// Record positions 4 to 6 and 8 (TransmissionColour, DiffuseTransmissionColour,
        /// ReflectionColour, SpecularHighlight in the IFC schema) have no properties in this stub,
        /// unlike Xbim's class.
        /// </summary>
        [EntityAttribute(7)]
        public IfcColourOrFactor? SpecularColour { get; set; }

        [EntityAttribute(9)]
        public IfcReflectanceMethodEnum ReflectanceMethod { get; set; }
    }

    [ExpressArity(1)]
    public partial class IfcPresentationStyleAssignment : PersistEntity
    {
        [EntityAttribute(1)]
        public IItemSet<IfcPresentationStyleSelect> Styles { get; } = new ItemSet<IfcPresentationStyleSelect>();
    }

    [ExpressArity(3)]
    public partial class IfcStyledItem : IfcRepresentationItem
    {
        [EntityAttribute(1)]
        public IfcRepresentationItem? Item { get; set; }

        [EntityAttribute(2)]
        public IItemSet<IfcPresentationStyleAssignment> Styles { get; } = new ItemSet<IfcPresentationStyleAssignment>();

        [EntityAttribute(3)]
        public IfcLabel? Name { get; set; }
    }
}
