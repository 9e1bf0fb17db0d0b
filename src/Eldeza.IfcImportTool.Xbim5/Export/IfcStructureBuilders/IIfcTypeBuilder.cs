namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders;

/// <summary>
/// Builds a type object that elements are occurrences of.
/// </summary>
internal interface IIfcTypeBuilder
{
    void AssignTo(IIfcElementBuilder element);
}
