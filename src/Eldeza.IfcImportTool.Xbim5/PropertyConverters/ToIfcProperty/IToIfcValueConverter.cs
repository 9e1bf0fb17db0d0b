namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty;

/// <summary>
/// Turns a program value of <see cref="IValueConverter.FromType" /> into an IFC value of
/// <see cref="ToType" /> of one schema.
/// </summary>
internal interface IToIfcValueConverter<out TIfcValue> : IValueConverter
{
    Type ToType { get; }

    TIfcValue Convert(object value);
}
