using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ServerUtils.Moving.DependencyProviders;

namespace Eldeza.ServerUtils.Moving;

/// <summary>
/// Интерфейс перемещателя ручек предопределённого семейства пространственного объекта.
/// </summary>
public interface IConcurrentPredefinedFamilySpaceObjectGripsMover
{
	/// <summary>
	/// Извещение о перемещении ручек пространственного объекта.
	/// </summary>
	/// <param name="repositoryAccess"> Доступ к хранилищу данных. </param>
	/// <param name="familyId"> Идентификатор перемещаемого семейства. </param>
	/// <param name="transform"> Матрица трансформации, глобальная по отношению к проекции. </param>
	/// <param name="additionalParameters"> Дополнительные параметры передвижения объекта </param>
	void GripMoved(RepositoryWriteAccess repositoryAccess, FamilyId familyId, TransformationMatrix transform, MovedObjectAdditionalParameters additionalParameters);
}
