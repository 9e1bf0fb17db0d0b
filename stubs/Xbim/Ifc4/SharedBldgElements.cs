// Stand-in for Xbim.Ifc4.SharedBldgElements (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
// calls, with their STEP attribute positions (ISO 10303-21 records of the IFC schema).

using System;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.UtilityResource;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.ProductExtension;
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

namespace Xbim.Ifc4.SharedBldgElements
{
    [ExpressArity(9)]
    public partial class IfcBuildingElementProxy : IfcBuildingElement, IIfcBuildingElementProxy;

    [ExpressArity(10)]
    public partial class IfcBuildingElementProxyType : IfcElementType, IIfcBuildingElementProxyType;
}
