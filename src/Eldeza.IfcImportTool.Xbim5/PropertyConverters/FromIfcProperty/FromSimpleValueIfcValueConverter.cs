/*
 * Base for converters that change an IFC simple value's payload into TTo through
 * Convert.ChangeType, with no unit factor. Overflow is rethrown as
 * FromIfcValueConversionOverflowException carrying the IFC type name and the value.
 */
using System;
using Eldeza.Geometry;
using Eldeza.IfcImport.Primitives;
using Prisarix.Common.Guard;

using Xbim.Ifc4.Interfaces;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty;

internal abstract class FromSimpleValueIfcValueConverter<TFrom, TTo> : FromIfcValueConverter<TFrom, TTo>
    where TFrom : IIfcSimpleValue
{
    protected override bool UseUnitFactor => false;

    protected sealed override TTo CreateProperty(object propertyValue, double? unitFactor)
    {
        Guard.ThrowIf.Argument.IsNull(propertyValue, nameof(propertyValue));
        try
        {
            // For example, a 64-bit payload of 3000000000 converted to int overflows. Invalid cast
            // and format errors are not caught and propagate unchanged.
            return (TTo)System.Convert.ChangeType(propertyValue, typeof(TTo));
        }
        catch (OverflowException exception)
        {
            throw new FromIfcValueConversionOverflowException(exception.Message, typeof(TFrom).Name,
                propertyValue.ToString(), exception);
        }
    }
}
