/*
 * Two immutable value records hold the cells of one construction row: the project side carries a
 * status, and the file side carries an elevation and an optional building number.
 */
namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;
internal readonly record struct IfcModelConstructionRowConstructionCell(int Depth, string Text, string ToolTip, IfcModelConstructionStatus Status);
internal readonly record struct IfcModelConstructionRowFileCell(int Depth, string Name, string ElevationText, Eldeza.Import.Commands.IfcModelConstructions.IfcModelImportedConstructionTree.NodeNumber? BuildingNumber);
