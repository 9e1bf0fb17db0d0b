using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Семейство, предполагает все имплементации.
/// </summary>
public interface IFamilyData : IRepositoryObjectData
{
	/// <summary>
	/// Идентификатор семейства.
	/// </summary>
	public new FamilyId Id { get; }

	/// <summary>
	/// Описание семейства, определяющее экземпляры семейств разных типов.
	/// </summary>
	public IFamilyDescriptionData FamilyDescription { get; }

	/// <summary>
	/// Владелец семейства.
	/// </summary>
	public FamilyOwnerDataWithKind Owner { get; }
}
