/*
 * Helpers that read the allowed values from a description's RangeValidValues, either throwing or
 * reporting failure when none are set.
 */
using System.Diagnostics.CodeAnalysis;

using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.Interfaces;

public static class PropertyDescriptionExtensions
{
    public static IEnumerable<object?> GetRangeValidValuesOrThrow(
        this IPropertyDescription propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
        var rangeValidValues = propertyDescription.RangeValidValues?.Values;
        // Throws when the description has no RangeValidValues or when its Values is null.
        Guard.ThrowIf.Variable.IsNull(rangeValidValues, nameof(rangeValidValues));

        return rangeValidValues;
    }

    public static IEnumerable<T> CastRangeValidValuesOrThrow<T>(
        this IPropertyDescription propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
        // Cast is deferred, so an element of another type throws InvalidCastException only when
        // the result is enumerated.
        var rangeValidValues = propertyDescription.RangeValidValues?.Values.Cast<T>();
        Guard.ThrowIf.Variable.IsNull(rangeValidValues, nameof(rangeValidValues));

        return rangeValidValues;
    }

    public static bool TryCastRangeValidValues<T>(
        this IPropertyDescription propertyDescription,
        [MaybeNullWhen(false)] out IEnumerable<T> rangeValidValues)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
        rangeValidValues = propertyDescription.RangeValidValues?.Values.Cast<T>();

        // True only means a range is present; the elements have not yet been checked against T.
        return rangeValidValues is not null;
    }
}
