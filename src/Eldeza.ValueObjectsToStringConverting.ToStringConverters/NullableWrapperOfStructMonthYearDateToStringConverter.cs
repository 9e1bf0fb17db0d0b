/*
 * Formats a wrapped MonthYearDate with its own ToString, or returns an empty string when the
 * wrapper holds no value.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NullableWrapperOfStructMonthYearDateToStringConverter : ToStringConverter<NullableWrapperOfStruct<MonthYearDate>>
{
    protected override string ConvertInner(NullableWrapperOfStruct<MonthYearDate> wrapper)
    {
        // No culture is passed here, unlike the DateTime wrapper converter.
        return wrapper.Value?.ToString() ?? string.Empty;
    }
}
