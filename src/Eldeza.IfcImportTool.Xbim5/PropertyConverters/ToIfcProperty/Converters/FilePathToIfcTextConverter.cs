/*
 * Writes a FilePath as IFC text for either schema by taking its FullPath property, after rejecting
 * a null path.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using IfcText = Xbim.Ifc2x3.MeasureResource.IfcText;
using IfcTextV4 = Xbim.Ifc4.MeasureResource.IfcText;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class FilePathToIfcTextConverter : ToIfcValueConverter<FilePath, IfcTextV4, IfcText>
{
    protected override IfcTextV4 ToIfc4(FilePath value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        // The full path goes in as given, with no shortening or escaping here.
        return new IfcTextV4(value.FullPath);
    }

    protected override IfcText ToIfc2X3(FilePath value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        return new IfcText(value.FullPath);
    }
}
