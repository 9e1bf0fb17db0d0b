// Stand-in for Xbim.Ifc4.PropertyResource (Xbim toolkit, not served): the entity classes the IFC helper (Eldeza.IfcImportTool.Xbim5)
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
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.PresentationOrganizationResource;

namespace Xbim.Ifc4.PropertyResource
{
    [ExpressArity(2)]
    public abstract partial class IfcProperty : PersistEntity, IIfcProperty
    {
        /// <summary>
        /// In this stub the property is a plain auto-property, so a get returns the stored value at
        /// once, unlike Xbim, whose entity getters first activate the entity from its model.
        /// </summary>
        [EntityAttribute(1)]
        public IfcIdentifier Name { get; set; }

        [EntityAttribute(2)]
        public IfcText? Description { get; set; }
    }

    [ExpressArity(2)]
    public abstract partial class IfcSimpleProperty : IfcProperty, IIfcSimpleProperty;

    [ExpressArity(4)]
    public partial class IfcPropertySingleValue : IfcSimpleProperty, IIfcPropertySingleValue
    {
        [EntityAttribute(3)]
        public IIfcValue? NominalValue { get; set; }

        [EntityAttribute(4)]
        public IIfcUnit? Unit { get; set; }
    }

    [ExpressArity(4)]
    public partial class IfcPropertyListValue : IfcSimpleProperty, IIfcPropertyListValue
    {
        [EntityAttribute(3)]
        public IItemSet<IIfcValue> ListValues { get; } = new ItemSet<IIfcValue>();

        [EntityAttribute(4)]
        public IIfcUnit? Unit { get; set; }
    }
}
