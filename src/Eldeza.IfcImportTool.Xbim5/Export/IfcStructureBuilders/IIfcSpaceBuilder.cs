namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders;

/// <summary>
/// Builds a space (room).
/// </summary>
internal interface IIfcSpaceBuilder : IIfcProductBuilder;
