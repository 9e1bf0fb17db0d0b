using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ServerUtils.Cloning;

/// <summary>
/// Интерфейс сервиса клонирования пространственных объектов.
/// Сервис клонирует объекты по один и приводит дерево объектов, содержащих пространственные объекты, в целостное состояние.
/// </summary>
public interface ISpaceObjectCloneService
{
	/// <summary>
	/// Клонировать пространственные объекты.
	/// </summary>
	/// <param name="connection"> Соедиднение с хранилищем данных. </param>
	/// <param name="cloningInfo"> Исходные данные для копирования. </param>
	void CloneObjects(RepositoryWriteAccess connection, CloningMultipleObjectsInfo cloningInfo);

	/// <summary>
	/// Клонировать пространственные объекты.
	/// Вернуть идентификаторы клонированных объектов.
	/// </summary>
	/// <param name="connection"> Соедиднение с хранилищем данных. </param>
	/// <param name="cloningInfo"> Исходные данные для копирования. </param>
	List<InstanceId> CloneAndGetObjects(RepositoryWriteAccess connection, CloningMultipleObjectsInfo cloningInfo);
}
