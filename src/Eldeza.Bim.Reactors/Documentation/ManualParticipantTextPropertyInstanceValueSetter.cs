/*
 * Participant setter for text fields, where an empty string clears the override and null is
 * rejected rather than treated as empty.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.Reactors.Documentation;

internal sealed class ManualParticipantTextPropertyInstanceValueSetter : ManualParticipantPropertyInstanceValueSetterBase<string>
{
	public ManualParticipantTextPropertyInstanceValueSetter(FamilyId sheetFamilyId, DataValueFieldId overrideFieldId)
		: base(sheetFamilyId, overrideFieldId)
	{
		Guard.ThrowIf.Argument.IsNull(overrideFieldId);
	}

	protected override bool IsEmpty(string value)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		return value.Length == 0;
	}
}
