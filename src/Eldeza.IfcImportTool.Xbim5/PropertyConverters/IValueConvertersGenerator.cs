using Eldeza.Core.Container;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters;

/// <summary>
/// Makes converters for a family of types (for example one per localized enum) found through the
/// types provider. Implementations are marked with <see cref="ValueConvertersGeneratorAttribute" />.
/// </summary>
internal interface IValueConvertersGenerator<out TValueConverter>
    where TValueConverter : class, IValueConverter
{
    IEnumerable<TValueConverter> Generate(IEldezaTypesProvider typesProvider);
}
