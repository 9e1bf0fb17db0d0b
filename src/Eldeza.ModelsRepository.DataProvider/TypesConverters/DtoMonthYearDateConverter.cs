/*
 * Stores a MonthYearDate as its underlying DateTime and rebuilds it with the MonthYearDate
 * constructor. What is kept of the day and time parts on read is decided by that constructor, not
 * here.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.CodeConventions.Attributes;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoMonthYearDateConverter : DtoConverter<MonthYearDate, System.DateTime>
{
	/// <inheritdoc />
	public override System.DateTime ToDto(MonthYearDate objInstance)
	{
		return objInstance.Date;
	}

	/// <inheritdoc />
	public override MonthYearDate FromDto(System.DateTime dtoObject)
	{
		return new MonthYearDate(dtoObject);
	}
}
