using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xbim.Common.Step21;
using Xbim.IO.Memory;

namespace Eldeza.IfcImportTool.Xbim5;

internal static class SchemaVersionChecker
{
    /// <summary>
    /// Supported versions mapped into the Xbim schema enumeration, so they can be compared with a
    /// model header.
    /// </summary>
    private static readonly ConstantList<XbimSchemaVersion> SupportedVersions =
        IfcVersions.SupportedVersions.ToConstantList(ifcVersion => IfcVersionConverter.ToXbimVersion(ifcVersion));

    /// <summary>
    /// True when the file's header names a schema that is not supported. An empty name or a
    /// missing file is not judged here; the extraction itself reports those.
    /// </summary>
    public static bool IsUnsupported(string ifcFileName)
    {
        if (string.IsNullOrEmpty(ifcFileName) || !File.Exists(ifcFileName))
        {
            return false;
        }

        using FileStream stream = File.OpenRead(ifcFileName);
        return !SupportedVersions.Contains(MemoryModel.GetStepFileXbimSchemaVersion(stream));
    }
}
