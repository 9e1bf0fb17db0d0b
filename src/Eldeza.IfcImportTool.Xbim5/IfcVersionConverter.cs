/*
 * Maps between xbim schema versions and Eldeza IfcVersion values in both directions. Only IFC2x3,
 * IFC4 and IFC4x1 are covered. Any other value throws ArgumentOutOfRangeException, so newer
 * schemas need a case added in both methods to round-trip.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcImportTool.Xbim5;

internal static class IfcVersionConverter
{
    public static IfcVersion GetVersion(this Xbim.Ifc.IfcStore store)
    {
        Guard.ThrowIf.Argument.IsNull(store, nameof(store));

        return store.SchemaVersion switch
        {
            Xbim.Common.Step21.XbimSchemaVersion.Ifc2X3 => IfcVersion.Ifc2x3,
            Xbim.Common.Step21.XbimSchemaVersion.Ifc4 => IfcVersion.Ifc4,
            Xbim.Common.Step21.XbimSchemaVersion.Ifc4x1 => IfcVersion.Ifc4x1,
            _ => throw new ArgumentOutOfRangeException(nameof(store.SchemaVersion), store.SchemaVersion, null)
        };
    }

    public static Xbim.Common.Step21.XbimSchemaVersion ToXbimVersion(this IfcVersion version)
    {
        return version switch
        {
            IfcVersion.Ifc2x3 => Xbim.Common.Step21.XbimSchemaVersion.Ifc2X3,
            IfcVersion.Ifc4 => Xbim.Common.Step21.XbimSchemaVersion.Ifc4,
            IfcVersion.Ifc4x1 => Xbim.Common.Step21.XbimSchemaVersion.Ifc4x1,
            _ => throw new ArgumentOutOfRangeException(nameof(version), version, null)
        };
    }
}
