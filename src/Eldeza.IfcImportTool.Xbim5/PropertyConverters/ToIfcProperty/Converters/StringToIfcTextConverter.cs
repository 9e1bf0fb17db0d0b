/*
 * Wraps a string as IFC text for either schema after a null check, with the string left unchanged.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using IfcText = Xbim.Ifc2x3.MeasureResource.IfcText;
using IfcTextV4 = Xbim.Ifc4.MeasureResource.IfcText;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

/// <summary>
/// IsDefault is set here, and of the three string converters only this one sets it.
/// </summary>
[ToIfcValueConverter(IsDefault = true)]
internal sealed class StringToIfcTextConverter : ToIfcValueConverter<string, IfcTextV4, IfcText>
{
    protected override IfcTextV4 ToIfc4(string value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        return new IfcTextV4(value);
    }

    protected override IfcText ToIfc2X3(string value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        return new IfcText(value);
    }
}
