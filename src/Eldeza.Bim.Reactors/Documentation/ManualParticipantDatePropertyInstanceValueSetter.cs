/*
 * Participant setter for month-year dates, where a wrapper holding no date clears the overridden
 * field instead of storing an empty value.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.Reactors.Documentation;

internal sealed class ManualParticipantDatePropertyInstanceValueSetter : ManualParticipantPropertyInstanceValueSetterBase<NullableWrapperOfStruct<MonthYearDate>>
{
	public ManualParticipantDatePropertyInstanceValueSetter(FamilyId sheetFamilyId, DataValueFieldId overrideFieldId)
		: base(sheetFamilyId, overrideFieldId)
	{
		Guard.ThrowIf.Argument.IsNull(overrideFieldId);
	}

	protected override bool IsEmpty(NullableWrapperOfStruct<MonthYearDate> value)
	{
		return !value.Value.HasValue;
	}
}
