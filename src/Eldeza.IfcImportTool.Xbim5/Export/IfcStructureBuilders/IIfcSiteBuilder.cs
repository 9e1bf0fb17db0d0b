namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders;

/// <summary>
/// The site of the exported project: the root that buildings, spaces and elements without
/// another parent hang under.
/// </summary>
internal interface IIfcSiteBuilder
{
    void AddBuilding(IIfcBuildingBuilder building);

    void AddSpace(IIfcSpaceBuilder space);

    void AddElement(IIfcElementBuilder element);
}
