using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xbim.Common.Step21;

namespace Eldeza.IfcImportTool.Xbim5;

internal static class SchemaVersionChecker
{
    /// <summary>
    /// Supported versions mapped into the Xbim schema enumeration, so they can be compared with a
    /// model header.
    /// </summary>
    private static readonly ConstantList<XbimSchemaVersion> SupportedVersions =
        IfcVersions.SupportedVersions.ToConstantList(ifcVersion => IfcVersionConverter.ToXbimVersion(ifcVersion));
}
