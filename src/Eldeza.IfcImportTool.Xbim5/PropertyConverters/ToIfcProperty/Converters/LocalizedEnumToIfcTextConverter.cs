/*
 * Converts a value of one enum type into IFC text for either schema, using the text from its
 * ConcurrentLocalizedEnumConverter.
 */
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider;
using IfcText = Xbim.Ifc2x3.MeasureResource.IfcText;
using IfcTextV4 = Xbim.Ifc4.MeasureResource.IfcText;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

internal sealed class LocalizedEnumToIfcTextConverter<TEnum> : ToIfcValueConverter<TEnum, IfcTextV4, IfcText> where TEnum : struct, Enum
{
    /// <summary>
    /// Each instance owns one converter for its enum type, and both overrides use it, so IFC4 and
    /// IFC2x3 get the same text.
    /// </summary>
    private readonly ConcurrentLocalizedEnumConverter<TEnum> _localizedEnumConverter = new();

    protected override IfcTextV4 ToIfc4(TEnum value) => new(_localizedEnumConverter.Convert(value));

    protected override IfcText ToIfc2X3(TEnum value) => new(_localizedEnumConverter.Convert(value));
}
