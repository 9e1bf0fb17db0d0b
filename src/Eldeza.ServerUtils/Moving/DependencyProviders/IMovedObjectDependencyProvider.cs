using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.Moving.DependencyProviders;

/// <summary>
/// Поставщик зависимых передвигаемых объектов. 
/// </summary>
public interface IMovedObjectDependencyProvider
{
	/// <summary>
	/// Предоставить упорядоченные по приоритету передвигаемые объекты, с их зависимыми объектами.
	/// Приоритет формируется по поверхностным зависимостям, чтобы выше по приоритету передвигались объекты,
	/// которые могут являются родителем для других объектов.
	/// </summary>
	/// <param name="movedObjects"> Передвигаемые объекты. </param>
	/// <param name="connection"> Соединение с хранилищем данных. </param>
	ConstantList<MovedObjectWithDependencies> GetOrderedMovedObjectsWithDependencies(ConstantList<ProductInstanceOrFamilyId> movedObjects, IRepositoryReadAccess connection);
}
