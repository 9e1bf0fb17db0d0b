// Stand-in for Xbim.Ifc2x3.PropertyResource (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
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
using Xbim.Ifc2x3.PresentationAppearanceResource;
using Xbim.Ifc2x3.PresentationResource;
using Xbim.Ifc2x3.MeasureResource;

namespace Xbim.Ifc2x3.PropertyResource
{
    [ExpressArity(2)]
    public abstract partial class IfcProperty : PersistEntity
    {
        /// <summary>
        /// A plain auto-property, so setting it needs no open transaction, unlike Xbim, whose
        /// entity setters throw when no transaction is open in a transactional model.
        /// </summary>
        [EntityAttribute(1)]
        public IfcIdentifier Name { get; set; }

        [EntityAttribute(2)]
        public IfcText? Description { get; set; }
    }

    [ExpressArity(2)]
    public abstract partial class IfcSimpleProperty : IfcProperty;

    [ExpressArity(4)]
    public partial class IfcPropertySingleValue : IfcSimpleProperty
    {
        [EntityAttribute(3)]
        public IfcValue? NominalValue { get; set; }

        [EntityAttribute(4)]
        public IfcUnit? Unit { get; set; }
    }

    [ExpressArity(4)]
    public partial class IfcPropertyListValue : IfcSimpleProperty
    {
        [EntityAttribute(3)]
        public IItemSet<IfcValue> ListValues { get; } = new ItemSet<IfcValue>();

        [EntityAttribute(4)]
        public IfcUnit? Unit { get; set; }
    }
}
