using Eldeza.Container;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ServerUtils;

/// <summary>
/// Конкурентный менеджер внешних репозиториев.
/// </summary>
public interface IConcurrentExternalRepositoryStorage
{
	/// <summary>
	/// Получить либо создать новый объект для работы с хранилищем данных, открываемым только для чтения.
	/// </summary>
	/// <param name="externalRepositoryLifetime">
	/// Время жизни - определяет, когда объект для работы с хранилищем данных будет удален.
	/// Рекомендуется создавать объект, привязанный к успешному соединению с текущим основным хранилищем данных.
	/// </param>
	/// <param name="repositoryPath"> Полный путь к хранилищу данных. </param>
	ExternalRepositoryManipulationResult<ExternalReadAccessRepositoryDescriptor> OpenExistingRepositoryForRead(ILifetime externalRepositoryLifetime, string repositoryPath);

	/// <summary>
	/// Создать новое хранилище данных и объект для работы с ним, открываемый для записи.
	/// </summary>
	/// <param name="externalRepositoryLifetime">
	/// Время жизни - определяет, когда объект для работы с хранилищем данных будет удален.
	/// Рекомендуется создавать объект, привязанный к успешному соединению с текущим основным хранилищем данных.
	/// </param>
	/// <param name="repositoryPath"> Полный путь к хранилищу данных. </param>
	ExternalRepositoryManipulationResult<ExternalWriteAccessRepositoryDescriptor> CreateNewRepositoryForWrite(ILifetime externalRepositoryLifetime, string repositoryPath);

	/// <summary>
	/// Попытаться получить хранилище данных только для чтения.
	/// </summary>
	/// <param name="repositoryDescriptor"> Дескриптор хранилища данных. </param>
	/// <param name="repository"> Хранилище данных только для чтения. </param>
	bool TryGetReadAccessRepository(ExternalReadAccessRepositoryDescriptor repositoryDescriptor, [MaybeNullWhen(false)] out IExternalReadAccessRepository repository);

	/// <summary>
	/// Попытаться получить хранилище данных, открытое для записи.
	/// </summary>
	/// <param name="repositoryDescriptor"> Дескриптор хранилища данных. </param>
	/// <param name="repository"> Хранилищев данных, открытое для записи. </param>
	bool TryGetWriteAccessRepository(ExternalWriteAccessRepositoryDescriptor repositoryDescriptor, [MaybeNullWhen(false)] out IExternalWriteAccessRepository repository);
}
