/*
 * Base class for a converter that serves IFC4 and IFC 2x3 from one source type. It implements both
 * converter interfaces, and only FromType is shared between them. ToType and Convert are explicit
 * implementations, so which target type and which conversion a caller gets depends on the
 * interface it holds. Because a concrete subclass is assignable to both interfaces, it can be
 * discovered by both the IFC4 and the IFC 2x3 schema.
 */
using System;
using JetBrains.Annotations;
using Xbim.Ifc4.MeasureResource;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty;

internal abstract class ToIfcValueConverter<TFrom, TIfc4Value, TIfc2X3Value> : IToIfcValueConverter<IfcValue>,
                                                                               IToIfcValueConverter<
                                                                                   Xbim.Ifc2x3.MeasureResource.IfcValue>
    where TIfc4Value : IfcValue
    where TIfc2X3Value : Xbim.Ifc2x3.MeasureResource.IfcValue
{
    #region Implementation of IValueConverter

    /// <summary>
    /// Shared by both interfaces, so the source type a value is grouped under is the same in both
    /// schemas.
    /// </summary>
    public Type FromType => typeof(TFrom);

    #endregion

    #region Implementation of IToIfcValueConverter<out IfcValue>

    /// <summary>
    /// Through the IFC4 interface the target is TIfc4Value; its short name is the key used for
    /// lookup by IFC type name in the IFC4 schema.
    /// </summary>
    Type IToIfcValueConverter<IfcValue>.ToType => typeof(TIfc4Value);

    IfcValue IToIfcValueConverter<IfcValue>.Convert([NotNull] object value)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        // The cast throws InvalidCastException when the value is not a TFrom.
        return ToIfc4((TFrom)value);
    }

    #endregion

    #region Implementation of IToIfcValueConverter<out Xbim.Ifc2x3.MeasureResource.IfcValue>

    /// <summary>
    /// Through the 2x3 interface the target is TIfc2X3Value, so the same converter can be listed
    /// under a different type name in the 2x3 schema.
    /// </summary>
    Type IToIfcValueConverter<Xbim.Ifc2x3.MeasureResource.IfcValue>.ToType => typeof(TIfc2X3Value);

    Xbim.Ifc2x3.MeasureResource.IfcValue IToIfcValueConverter<Xbim.Ifc2x3.MeasureResource.IfcValue>.Convert(
        [NotNull] object value)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        // The cast throws InvalidCastException when the value is not a TFrom.
        return ToIfc2X3((TFrom)value);
    }

    #endregion

    protected abstract TIfc4Value ToIfc4(TFrom value);
    protected abstract TIfc2X3Value ToIfc2X3(TFrom value);
}
