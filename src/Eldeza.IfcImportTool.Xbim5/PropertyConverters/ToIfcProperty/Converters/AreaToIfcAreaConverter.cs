/*
 * Turns an Area value object into the IFC4 or IFC2x3 area measure by reading its square-meter
 * component and passing that number through with no scaling.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using IfcAreaMeasure = Xbim.Ifc2x3.MeasureResource.IfcAreaMeasure;
using IfcAreaMeasureV4 = Xbim.Ifc4.MeasureResource.IfcAreaMeasure;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.Converters;

[ToIfcValueConverter]
internal sealed class AreaToIfcAreaConverter : ToIfcValueConverter<Area, IfcAreaMeasureV4, IfcAreaMeasure>
{
    protected override IfcAreaMeasureV4 ToIfc4(Area value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        // The number stays in square meters, so an area of 12.5 square meters becomes a measure of
        // 12.5; a null Area is stopped by the guard before this line.
        return new IfcAreaMeasureV4(ValueObjectsAccess.SquareMeter.ValueInSquareMeter(value.SquareMeter));
    }

    protected override IfcAreaMeasure ToIfc2X3(Area value)
    {
        ThrowIf.Argument.IsNull(value, nameof(value));

        return new IfcAreaMeasure(ValueObjectsAccess.SquareMeter.ValueInSquareMeter(value.SquareMeter));
    }
}
