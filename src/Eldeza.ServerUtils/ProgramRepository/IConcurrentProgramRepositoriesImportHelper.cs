using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ServerUtils.ProgramRepository;

/// <summary>
/// Вспомогательный класс импортирования данных из репозитория программы в текущий проект.
/// </summary>
public interface IConcurrentProgramRepositoriesImportHelper
{
	/// <summary>
	/// Попытаться импортировать семейство программы.
	/// </summary>
	/// <param name="facadeId"> Идентификационные данные семейства. </param>
	/// <param name="cloningAccess"> Доступ к репозиторию текущего проекта. </param>
	bool TryImportProgramFamily(FamilyFacadeId facadeId, ICloningRepositoryAccess cloningAccess);

	/// <summary>
	/// Попытаться создать прожект-продукт из шаблона продукта из репозитория программы.
	/// </summary>
	/// <param name="modelId"> Идентификатор темплейт-продукта в .ObjectDataMetadata. </param>
	/// <param name="cloningAccess"> Доступ к репозиторию текущего проекта. </param>
	bool TryCreateProductFromTemplate(ModelId modelId, ICloningRepositoryAccess cloningAccess);

	/// <summary>
	/// Попытаться получить или импортировать продукт из репозиториев.
	/// </summary>
	/// <param name="modelId"> Идентификатор темплейт-продукта в .ObjectDataMetadata. </param>
	/// <param name="cloningAccess"> Доступ к репозиторию текущего проекта. </param>
	/// <param name="product"> Найденный либо созданный продукт. </param>
	bool TryGetOrImportProgramProduct(ModelId modelId, ICloningRepositoryAccess cloningAccess, [MaybeNullWhen(false)] out IProduct product);
}
