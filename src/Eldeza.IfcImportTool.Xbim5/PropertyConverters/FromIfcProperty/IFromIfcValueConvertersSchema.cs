using System.Diagnostics.CodeAnalysis;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty;

/// <summary>
/// The converters from IFC values, by the IFC value type they read.
/// </summary>
internal interface IFromIfcValueConvertersSchema
{
    bool TryGetConverter(Type propertyType, [MaybeNullWhen(false)] out IFromIfcValueConverter propertyConverter);
}
