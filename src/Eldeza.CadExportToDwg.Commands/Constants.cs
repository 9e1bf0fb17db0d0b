/*
 * String constants, one for each of the four export-to-DWG and viewport-scene-dump operations.
 */
namespace Eldeza.CadExportToDwg.Commands
{
	internal static class Constants
	{
		public const string ExportProductViewToDWG = "ELDEZA_EXPORT_PRODUCT_VIEW_TO_DWG";
		public const string ExportParametricGraphicToDWG = "ELDEZA_EXPORT_PARAMETRIC_GRAPHIC_TO_DWG";
		public const string ExportTableTemplateToDWG = "ELDEZA_EXPORT_TABLE_TEMPLATE_TO_DWG";
		public const string DumpViewportSceneToZip = "ELDEZA_DUMP_VIEWPORT_SCENE_TO_ZIP";
	}
}
