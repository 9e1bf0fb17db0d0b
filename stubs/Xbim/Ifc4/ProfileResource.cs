// Stand-in for Xbim.Ifc4.ProfileResource (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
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
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.PropertyResource;

namespace Xbim.Ifc4.ProfileResource
{
    [ExpressArity(2)]
    public abstract partial class IfcProfileDef : PersistEntity, IIfcProfileDef
    {
        /// <summary>
        /// Plain auto-property: this stub sets it with no open transaction, while Xbim's entity
        /// setters throw when a transactional model has no transaction open.
        /// </summary>
        [EntityAttribute(1)]
        public IfcProfileTypeEnum ProfileType { get; set; }

        [EntityAttribute(2)]
        public IfcLabel? ProfileName { get; set; }
    }

    [ExpressArity(3)]
    public abstract partial class IfcParameterizedProfileDef : IfcProfileDef, IIfcParameterizedProfileDef
    {
        [EntityAttribute(3)]
        public IIfcAxis2Placement2D? Position { get; set; }
    }

    [ExpressArity(5)]
    public partial class IfcRectangleProfileDef : IfcParameterizedProfileDef, IIfcRectangleProfileDef
    {
        [EntityAttribute(4)]
        public IfcPositiveLengthMeasure XDim { get; set; }

        [EntityAttribute(5)]
        public IfcPositiveLengthMeasure YDim { get; set; }
    }
}
