/*
 * Common base for converting an IFC value into a domain value. Convert checks the unit factor
 * provider and maps a null value, or a null payload, to DefaultValue. It rejects values of any
 * other IFC type. It asks the provider for a unit factor only when UseUnitFactor is set. Then it
 * hands the raw payload and the factor to CreateProperty. FromType and ToType expose the type pair
 * used to look converters up.
 */
using Prisarix.Common.Guard;
using Xbim.Ifc4.Interfaces;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.FromIfcProperty;

internal abstract class FromIfcValueConverter<TFrom, TTo> : IFromIfcValueConverter
    where TFrom : IIfcValue
{
    protected abstract TTo CreateProperty(object propertyValue, double? unitFactor);

    protected abstract bool UseUnitFactor { get; }

    protected abstract TTo DefaultValue { get; }

    public Type FromType => typeof(TFrom);

    public Type ToType => typeof(TTo);

    public object? Convert(IIfcValue? value, IIfcUnit? unit, UnitFactorProvider unitFactorProvider)
    {
        Guard.ThrowIf.Argument.IsNull(unitFactorProvider, nameof(unitFactorProvider));
        if (value is null)
        {
            return DefaultValue;
        }

        // A value of a different IFC type is a caller error, not a missing value, so it throws
        // instead of returning the default.
        if (value is not TFrom v)
        {
            throw new InvalidOperationException($"{nameof(value)} does not match {nameof(TFrom)} type");
        }

        var propertyValue = v.Value;
        if (propertyValue is null)
        {
            return DefaultValue;
        }

        // Simple values skip the provider call entirely, so CreateProperty receives null for them.
        double? unitFactor = UseUnitFactor
            ? unitFactorProvider.GetFactor(value, unit)
            : null;
        return CreateProperty(propertyValue, unitFactor);
    }
}
