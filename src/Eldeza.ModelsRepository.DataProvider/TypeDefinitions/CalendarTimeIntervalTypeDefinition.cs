/*
 * Describes the CalendarTimeInterval value type: its runtime type, localized name, dedicated DTO
 * converter, constant GUID identifier, permission for custom families and a field factory. The
 * name, converter and identifier are assigned once by auto-property initializers, so each instance
 * always returns the same objects.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions;

/// <summary>
/// Определение типа <see cref="CalendarTimeInterval"/>.
/// </summary>
[Internal]
[TypeDefinition]
internal sealed class CalendarTimeIntervalTypeDefinition : ITypeDefinition
{
	/// <inheritdoc />
	public Type ValueType => typeof(CalendarTimeInterval);

	/// <inheritdoc />
	public String LocalizedName { get; } = Strings.CalendarTimeInterval;

	/// <inheritdoc />
	public IDtoConverter DtoConverter { get; } = new DtoCalendarTimeIntervalConverter();

	/// <inheritdoc />
	public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{BFEBB7E9-CED6-49ba-9506-BBD6103FA77D}"));

	/// <inheritdoc />
	public Boolean CanUseInCustomFamilies => true;

	/// <inheritdoc />
	public IDataField CreateField()
	{
		// Each new field starts at CalendarTimeInterval.Default.
		return new DataField<CalendarTimeInterval>(CalendarTimeInterval.Default);
	}
}
