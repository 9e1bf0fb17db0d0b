using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Connection;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.ImportToProject;

/// <summary>
/// Сервис для импорта объектов из репозитория в текущий проект.
/// </summary>
public interface IConcurrentImportToProjectRepositoryHelper
{
	/// <summary>
	/// Попытаться получить объекты из указанного репозитория.
	/// </summary>
	/// <typeparam name="T"> Тип возвращаемых объектов. </typeparam>
	/// <param name="repositoryPath"> Полный путь к хранилищу данных. </param>
	/// <param name="selector"> Сборщик возвращаемых объектов из указанного репозитория данных. </param>
	/// <param name="output"> В итоге сборки объекты из указанного репозитория данных. </param>
	bool TryGetObjectsFromRepository<T>(
		string repositoryPath,
		Func<IRepositoryReadConnection, ConstantList<T>> selector,
		out ConstantList<T> output);

	/// <summary>
	/// Попытаться получить объекты из указанного репозитория.
	/// </summary>
	/// <typeparam name="T"> Тип возвращаемых объектов. </typeparam>
	/// <param name="repositoryDescriptor"> Дескриптор хранилища данных. </param>
	/// <param name="selector"> Сборщик возвращаемых объектов из указанного репозитория данных. </param>
	/// <param name="output"> В итоге сборки объекты из указанного репозитория данных. </param>
	bool TryGetObjectsFromRepository<T>(
		ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
		Func<IRepositoryReadConnection, ConstantList<T>> selector,
		out ConstantList<T> output);

    /// <summary>
    /// Импортировать объекты из указанного репозитория в текущий проект.
    /// </summary>
    /// <param name="repositoryPath"> Полный путь к хранилищу данных. </param>
 	/// <param name="sourceObjectsSelector"> Селектор объектов для импорта. </param>
	/// <param name="destinationRepositoryAccess"> Хранилище данных для добавления объектов. </param>
	/// <param name="cloningParameters"> Параметры клонирования объекта. </param>
	/// <param name="importStrategy"> Правила для импорта объекта. </param>
	void ImportFrom(
		string repositoryPath,
		Func<ICloningRepositoryReadAccess, IEnumerable<IReadOnlyRepositoryRootObject>> sourceObjectsSelector,
		ICloningRepositoryAccess destinationRepositoryAccess,
		CloningParameters cloningParameters,
		ImportStrategy importStrategy);

	/// <summary>
	/// Импортировать объекты из указанного репозитория в текущий проект.
	/// </summary>
	/// <param name="repositoryDescriptor"> Дескриптор хранилища данных. </param>
 	/// <param name="sourceObjectsSelector"> Селектор объектов для импорта. </param>
	/// <param name="destinationRepositoryAccess"> Хранилище данных для добавления объектов. </param>
	/// <param name="cloningParameters"> Параметры клонирования объекта. </param>
	/// <param name="importStrategy"> Правила для импорта объекта. </param>
	void ImportFrom(
		ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
		Func<ICloningRepositoryReadAccess, IEnumerable<IReadOnlyRepositoryRootObject>> sourceObjectsSelector,
		ICloningRepositoryAccess destinationRepositoryAccess,
		CloningParameters cloningParameters,
		ImportStrategy importStrategy);

	/// <summary>
	/// Попытаться импортировать объекты из указанного репозитория в текущий проект.
	/// </summary>
	/// <param name="repositoryPath"> Полный путь к хранилищу данных. </param>
 	/// <param name="sourceObjectsSelector"> Селектор объектов для импорта. </param>
	/// <param name="destinationRepositoryAccess"> Хранилище данных для добавления объектов. </param>
	/// <param name="cloningParameters"> Параметры клонирования объекта. </param>
	/// <param name="importStrategy"> Правила для импорта объекта. </param>
	/// <param name="importResult"> Результат импорта объекта. </param>
	bool TryImportFrom(
		string repositoryPath,
		Func<ICloningRepositoryReadAccess, IEnumerable<IReadOnlyRepositoryRootObject>> sourceObjectsSelector,
		ICloningRepositoryAccess destinationRepositoryAccess,
		CloningParameters cloningParameters,
		ImportStrategy importStrategy,
		out ConstantList<IReadOnlyRepositoryRootObject> importResult);

	/// <summary>
	/// Попытаться получить список конфликтов при импорте объекта в репозиторий.
	/// </summary>
	/// <param name="repositoryDescriptor"> Дескриптор хранилища данных. </param>
 	/// <param name="sourceObjectsSelector"> Селектор объектов для импорта. </param>
	/// <param name="destinationRepositoryAccess"> Хранилище данных для добавления объектов. </param>
	/// <param name="productsToName"> Отбор продуктов дерева, чьи имена нужно вернуть. </param>
	/// <param name="roots"> Список конфликтов при импорте объектов. </param>
	/// <param name="productNames"> Имена отобранных продуктов дерева, каждое один раз. </param>
	bool TryCheckForImportConflicts<T>(
		ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
		Func<ICloningRepositoryReadAccess, IEnumerable<T>> sourceObjectsSelector,
		IRepositoryReadAccess destinationRepositoryAccess,
		Func<IReadOnlyProduct, bool> productsToName,
		out ConstantList<ImportedObjectRelationsTreeNodeWithConflicts> roots,
		out ConstantList<string> productNames)
		where T : IReadOnlyRepositoryRootObject;
}
