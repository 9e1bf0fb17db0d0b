using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.Moving.DependencyProviders;

/// <summary>
/// Поставщик зависимых передвигаемых объектов. 
/// </summary>
public interface IMovedFamilyDependencyProvider
{
	/// <summary>
	/// Предоставить передвигаемые объекты, передвижение которых зависит о передвижения указанного семейства.
	/// </summary>
	/// <param name="family"> Семейство, для котрого будут формироваться объекты для передвижения. </param>
	/// <param name="movedObjects"> Передвигаемые объекты. </param>
	/// <param name="connection"> Соединение с хранилищем данных. </param>
	MovedObjectWithDependencies GetMovedFamilyDependencies(IReadOnlyPredefinedFamily family, ConstantList<ProductInstanceOrFamilyId> movedObjects, IRepositoryReadAccess connection);
}
