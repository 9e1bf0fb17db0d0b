using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.Moving;

/// <summary>
/// Интерфейс перемещателя ручек пространственного объекта.
/// </summary>
public interface IConcurrentSpaceObjectGripsMover
{
	/// <summary>
	/// Извещение о перемещении ручек пространственного объекта.
	/// </summary>
	/// <param name="repositoryAccess"> Доступ к хранилищу данных. </param>
	/// <param name="id"> Идентификатор трансформируемого объекта </param>
	/// <param name="viewId"> Вид, который хранит трансформируемый объект. </param>
	/// <param name="grips"> Ручки сдвигаемого объекта </param>
	/// <param name="transform">Матрица трансформации. </param>
	/// <param name="additionalParameters"> Дополнительные параметры передвижения объекта </param>
	void GripMoved(RepositoryWriteAccess repositoryAccess, ProductInstanceOrFamilyId id, ViewId viewId, ConstantList<InstanceGrip> grips, TransformationMatrix transform, MovedObjectAdditionalParameters additionalParameters);
}
