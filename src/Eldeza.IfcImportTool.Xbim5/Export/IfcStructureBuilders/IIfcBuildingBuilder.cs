namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders;

/// <summary>
/// Builds a building; storeys are added as its parts.
/// </summary>
internal interface IIfcBuildingBuilder : IIfcProductBuilder
{
    void AddStorey(IIfcStoreyBuilder storey);
}
