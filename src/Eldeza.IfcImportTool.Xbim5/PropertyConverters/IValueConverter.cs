namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters;

/// <summary>
/// A converter of values of one source type; schemas group and look converters up by it.
/// </summary>
internal interface IValueConverter
{
    Type FromType { get; }
}
