using System.Diagnostics.CodeAnalysis;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty;

internal sealed partial class FromIfcValueConvertersSchema
{
    /// <summary>
    /// Finds the converter registered for exactly this IFC value type.
    /// </summary>
    public bool TryGetConverter(Type propertyType, [MaybeNullWhen(false)] out IFromIfcValueConverter propertyConverter)
    {
        Guard.ThrowIf.Argument.IsNull(propertyType, nameof(propertyType));

        return _convertersByIfcType.TryGetValue(propertyType, out propertyConverter);
    }
}
