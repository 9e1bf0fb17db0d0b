/*
 * Family data for predefined families, adding the FamilyId field that FamilyHelper reads directly
 * to get a predefined family's facade id.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families;

public sealed class PredefinedFamilyData : FamilyData
{
	public PredefinedFamilyData()
	{
		FamilyId = NewValueField<FamilyFacadeId>(PredefinedFamilyDataFieldIds.FamilyId);
	}

	public DataValueField<FamilyFacadeId> FamilyId { get; }

}
