/*
 * Formats a wrapped, possibly missing DateTime in the current culture's short date pattern, or as
 * an empty string when the wrapper holds no value.
 */
using System.Globalization;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NullableWrapperOfStructDateTimeToStringConverter : ToStringConverter<NullableWrapperOfStruct<DateTime>>
{
    protected override string ConvertInner(NullableWrapperOfStruct<DateTime> wrapper)
    {
        // The "d" format prints only the date part, so two times on the same day give the same
        // text.
        return wrapper.Value is null ? string.Empty : wrapper.Value.Value.ToString("d", CultureInfo.CurrentCulture);
    }
}
