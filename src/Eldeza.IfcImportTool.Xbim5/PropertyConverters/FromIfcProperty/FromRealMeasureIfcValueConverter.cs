/*
 * Base for measure converters whose payload is a double. The payload is multiplied by the unit
 * factor when one is supplied, and the result goes to the derived class's double overload.
 * UseUnitFactor is sealed to true, so every real measure asks for a factor.
 */
using Xbim.Ifc4.Interfaces;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty;

internal abstract class FromRealMeasureIfcValueConverter<TFrom, TTo> : FromIfcValueConverter<TFrom, TTo>
    where TFrom : IIfcValue
{
    protected abstract TTo CreateProperty(double propertyValue);

    protected sealed override TTo CreateProperty(object propertyValue, double? unitFactor)
    {
        Guard.ThrowIf.Argument.IsNull(propertyValue, nameof(propertyValue));
        // This is an unboxing cast, so the payload must be a boxed double; a boxed int or long
        // throws InvalidCastException.
        double convertedMeasure = (double)propertyValue;
        if (unitFactor.HasValue)
        {
            // For example, a payload of 2500 with a factor of 0.001 becomes 2.5.
            convertedMeasure *= unitFactor.Value;
        }

        return CreateProperty(convertedMeasure);
    }

    protected sealed override bool UseUnitFactor => true;
}
