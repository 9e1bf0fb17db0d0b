using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Objects;

/// <summary>
/// Описание пользовательского семейства.
/// </summary>
public interface ICustomFamilyDescriptionData : IFamilyDescriptionData, IRepositoryRootObjectData
{
	/// <summary>
	/// Идентификатор модели, к которой относится описание семейства.
	/// </summary>
	public ModelId ModelId { get; }
}
