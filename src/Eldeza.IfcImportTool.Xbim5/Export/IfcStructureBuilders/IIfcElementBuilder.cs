namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders;

/// <summary>
/// Builds an element; other elements can be added as its parts.
/// </summary>
internal interface IIfcElementBuilder : IIfcProductBuilder
{
    void AddPart(IIfcElementBuilder part);
}
