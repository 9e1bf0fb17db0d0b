/*
 * Writes or clears a participant override field on a sheet family, leaving the value type and the
 * meaning of an empty value to subclasses.
 */
using System.Linq.Expressions;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.Bim.Reactors.Documentation;

internal abstract class ManualParticipantPropertyInstanceValueSetterBase<T> : ICustomPropertyInstanceValueSetter
{
	private readonly FamilyId _sheetFamilyId;
	private readonly DataValueFieldId _overrideFieldId;

	protected ManualParticipantPropertyInstanceValueSetterBase(FamilyId sheetFamilyId, DataValueFieldId overrideFieldId)
	{
		Guard.ThrowIf.Argument.IsNull(overrideFieldId);
		_sheetFamilyId = sheetFamilyId;
		_overrideFieldId = overrideFieldId;
	}

	public bool IsReadOnlyForced() => false;

	public void SetValue(object value, ModelsRepository.Connection.RepositoryWriteAccess writeAccess)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		// The cast comes before the family lookup, so a value of the wrong type throws even when
		// the family is missing.
		var val = (T)value;

		if (!writeAccess.TryGetPredefinedFamily(_sheetFamilyId, out IPredefinedFamily? family))
			return;
		IPropertyInstance property = ((IFamily)family).GetProperty(_overrideFieldId);
		// Empty values clear the instance value instead of being written, so no empty value is
		// ever stored.
		if (IsEmpty(val))
		{
			property.ClearInstanceValue();
		}
		else
		{
			property.SetUntypedValue(val);
		}
	}

	protected abstract bool IsEmpty(T value);
}
