using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExportViewToDwg.BasicData;

/// <summary>
/// Gathers from the repository all that the export of a product view to DWG draws.
/// </summary>
public interface IConcurrentProductViewExportDataBuilder
{
    /// <summary>
    /// The export data of the view, or the reasons it could not be built.
    /// </summary>
    FallibleExportDataBuildResult BuildExportData(ViewId viewId);
}
