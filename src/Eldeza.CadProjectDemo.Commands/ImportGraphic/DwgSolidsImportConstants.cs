/*
 * Fixed faceter deviation values, one for surfaces and one for normals, grouped under DWG solid
 * import.
 */
namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

public static class DwgSolidsImportConstants
{
    public const double FaceterDevSurface = 0.5;
    public const double FaceterDevNormal = 15;
}
