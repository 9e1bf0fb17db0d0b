/*
 * Fixed names and representation-context settings for the exported model: names for the project,
 * site, default building and layer, and the context type, identifier, precision and dimension used
 * when geometry is set up.
 */
using System.ComponentModel;

namespace Eldeza.IfcImportTool.Xbim5.Export;

[Localizable(false)]
internal static class IfcExportConstants
{
    public const string ProjectName = "Project";
    public const string SiteName = "Site";
    public const string DefaultBuildingName = "Default Building";
    public const string LayerName = "All Elements";

    public const string RepresentationContextType = "Model";
    public const string RepresentationContextIdentifier = "Building Model";
    public const string RepresentationIdentifier = "Body";
    public const double RepresentationContextPrecision = 0.00001;
    public const int RepresentationContextDimension = 3;

    public const string MappedRepresentationType = "MappedRepresentation";
}
