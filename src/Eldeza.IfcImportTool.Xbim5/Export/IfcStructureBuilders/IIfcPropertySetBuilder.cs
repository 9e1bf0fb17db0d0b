using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders;

/// <summary>
/// Adds properties to one IFC property set.
/// </summary>
internal interface IIfcPropertySetBuilder
{
    /// <summary>
    /// Adds a single-value property, written as the given IFC data type when one is named.
    /// </summary>
    void AddSingleValueProperty(string name, object value, IfcTypeInfo ifcDataType);

    void AddListValueProperty(string name, IReadOnlyList<object> values);
}
