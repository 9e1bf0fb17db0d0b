namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders;

/// <summary>
/// Builds a storey; elements are contained in it and spaces are its parts.
/// </summary>
internal interface IIfcStoreyBuilder : IIfcProductBuilder
{
    void AddElement(IIfcElementBuilder element);

    void AddSpace(IIfcSpaceBuilder space);
}
