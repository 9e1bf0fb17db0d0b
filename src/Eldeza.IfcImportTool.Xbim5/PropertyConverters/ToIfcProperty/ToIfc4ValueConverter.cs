/*
 * Base class for converters that target only IFC4. A subclass implements ToIfc4. FromType and
 * ToType come straight from the type arguments, and the schema uses them to group and name the
 * converter.
 */
using System;
using JetBrains.Annotations;
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty;

internal abstract class ToIfc4ValueConverter<TFrom, TIfc4Value> : IToIfcValueConverter<IfcValue>
    where TIfc4Value : IfcValue
{
    #region Implementation of IValueConverter

    public Type FromType => typeof(TFrom);

    public Type ToType => typeof(TIfc4Value);

    #endregion

    #region Implementation of IToIfcValueConverter<out IfcValue>

    public IfcValue Convert([NotNull] object value)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        // The object is cast to TFrom, so a value of another type throws InvalidCastException. For
        // a value type the boxed type must match exactly: a boxed int passed to a converter whose
        // TFrom is double throws.
        return ToIfc4((TFrom)value);
    }

    #endregion

    protected abstract TIfc4Value ToIfc4(TFrom value);
}
