/*
 * Writes a manual page number onto a main-set sheet family: an empty string clears the override,
 * and any other string sets it.
 */
using System.Linq.Expressions;

using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.Reactors.Documentation;

internal sealed class ManualMainSetSheetPageNumberPropertyInstanceValueSetter : ICustomPropertyInstanceValueSetter
{
	private readonly FamilyId _sheetFamilyId;

	public ManualMainSetSheetPageNumberPropertyInstanceValueSetter(FamilyId sheetFamilyId)
	{
		_sheetFamilyId = sheetFamilyId;
	}

	public bool IsReadOnlyForced() => false;

	public void SetValue(object value, ModelsRepository.Connection.RepositoryWriteAccess writeAccess)
	{
		Guard.ThrowIf.Argument.IsNull(value);

		// A sheet family that cannot be found is skipped silently instead of raising an error.
		if (!writeAccess.TryGetPredefinedFamily(_sheetFamilyId, out IPredefinedFamily? family))
			return;
		IFamilyFacadePropertiesSetter<IMainSetSheet> facade = family.AsEditable<IMainSetSheet>();
		// The value must be a string, and any other type makes this cast throw.
		string pageNumber = (string)value;
		if (pageNumber.Length == 0)
		{
			facade.ClearValue(s => s.PageNumberOverride);
		}
		else
		{
			facade.SetProperty(s => s.PageNumberOverride, pageNumber);
		}
	}
}
