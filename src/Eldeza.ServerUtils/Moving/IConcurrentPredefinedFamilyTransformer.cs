using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ServerUtils.Moving.DependencyProviders;

namespace Eldeza.ServerUtils.Moving;

/// <summary>
/// Трансформер предопределённого семейства.
/// </summary>
public interface IConcurrentPredefinedFamilyTransformer
{
	/// <summary>
	/// Получить матрицу трансформации для указанного семейства.
	/// </summary>
	/// <param name="family"> Семейство, для которого получается матрица трансформации. </param>
	TransformationMatrix GetTransformationMatrix(IReadOnlyPredefinedFamily family);

	/// <summary>
	/// Трансформировать указанные семейство.
	/// </summary>
	/// <param name="family"> Семейство, которое необходимо трансформировать. </param>
	/// <param name="additionalParameters"> Дополнительные параметры передвижения объекта </param>
	/// <param name="readAccess"> Доступ к хранилищу данных. </param>
	/// <param name="transformationMatrix">Матрица трансформации, глобальная по отношению к проекции. </param>
	void TransformBy(IPredefinedFamily family, MovedObjectAdditionalParameters additionalParameters, IRepositoryReadAccess readAccess, TransformationMatrix transformationMatrix);
}
