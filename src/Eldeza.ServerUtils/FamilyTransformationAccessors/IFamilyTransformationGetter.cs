using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;
namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

/// <summary>
/// Implementations are selected by the family base type reported through IFamilyAccessor.
/// </summary>
interface IFamilyTransformationGetter : IFamilyAccessor
{
	/// <summary>
	/// Получить матрицу трансформации для указанного семейства.
	/// </summary>
	/// <param name="family"> Семейство, для которого получается матрица трансформации. </param>
	TransformationMatrix GetTransformationMatrix(IReadOnlyPredefinedFamily family);
}
