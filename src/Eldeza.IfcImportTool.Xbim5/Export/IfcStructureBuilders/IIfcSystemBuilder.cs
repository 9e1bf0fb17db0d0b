namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders;

/// <summary>
/// Builds a distribution system that groups elements.
/// </summary>
internal interface IIfcSystemBuilder
{
    void AddElement(IIfcElementBuilder element);
}
