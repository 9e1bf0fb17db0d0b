/*
 * Formats a CalendarTimeInterval as the ValueInMonth number for its Month value, with up to three
 * decimals, then a space and the localized month label.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CalendarTimeIntervalToStringConverter : ToStringConverter<CalendarTimeInterval>
{
    protected override string ConvertInner(CalendarTimeInterval calendarTimeInterval)
    {
        // For example, 2.5 gives "2.5" and 3 gives "3", each followed by the label.
        return ValueObjectsAccess.Month.ValueInMonth(calendarTimeInterval.Month).ToString("0.###;-0.###;0") + " " + Strings.Month;
    }
}
