/*
 * Wraps a string as an IFC label for either schema after a null check; the string, including an
 * empty one, goes in unchanged.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using IfcLabel = Xbim.Ifc2x3.MeasureResource.IfcLabel;
using IfcLabelV4 = Xbim.Ifc4.MeasureResource.IfcLabel;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class StringToIfcLabelConverter : ToIfcValueConverter<string, IfcLabelV4, IfcLabel>
{
    protected override IfcLabelV4 ToIfc4(string value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        return new IfcLabelV4(value);
    }

    protected override IfcLabel ToIfc2X3(string value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        return new IfcLabel(value);
    }
}
