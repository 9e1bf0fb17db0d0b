/*
 * Stores a CalendarTimeInterval as a whole number of months. Reading goes through
 * CalendarTimeInterval.CreateOrThrow, so a month count it rejects fails the conversion.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoCalendarTimeIntervalConverter : DtoConverter<CalendarTimeInterval, int>
{
    public override int ToDto(CalendarTimeInterval objInstance) =>
        ValueObjectsAccess.Month.ValueInMonth(objInstance.Month);

    public override CalendarTimeInterval FromDto(int dtoObject) =>
        CalendarTimeInterval.CreateOrThrow(ValueObjectsAccess.Month.FromMonth(dtoObject));
}
