/*
 * Carries a custom family's description, typed identifier, data type and owner, and exposes them
 * through the general family and repository object interfaces.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Objects;

internal sealed record CustomFamilyData(ICustomFamilyDescriptionData FamilyDescription, FamilyId Id, DataTypeId DataTypeId, FamilyOwnerDataWithKind Owner) : ICustomFamilyData, IFamilyData, IRepositoryObjectData
{
	IFamilyDescriptionData IFamilyData.FamilyDescription => FamilyDescription;

	/// <summary>
	/// The repository interface expects an InstanceId, so the typed FamilyId is converted with
	/// AsUntyped on each read.
	/// </summary>
	InstanceId IRepositoryObjectData.Id => Id.AsUntyped();
}
