/*
 * Wraps a string as an IFC identifier for either schema after rejecting null; an empty string
 * passes the guard and is wrapped as is.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using IfcIdentifier = Xbim.Ifc2x3.MeasureResource.IfcIdentifier;
using IfcIdentifierV4 = Xbim.Ifc4.MeasureResource.IfcIdentifier;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class StringToIfcIdentifierConverter : ToIfcValueConverter<string, IfcIdentifierV4, IfcIdentifier>
{
    protected override IfcIdentifierV4 ToIfc4(string value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        // The Identifier, Label and Text converters all take a string; only the Text one sets
        // IsDefault.
        return new IfcIdentifierV4(value);
    }

    protected override IfcIdentifier ToIfc2X3(string value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        return new IfcIdentifier(value);
    }
}
