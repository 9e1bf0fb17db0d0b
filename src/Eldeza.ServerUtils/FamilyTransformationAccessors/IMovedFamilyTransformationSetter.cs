using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ServerUtils.Moving.DependencyProviders;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

/// <summary>
/// The given matrix is multiplied with the current family transformation rather than replacing it,
/// so applying it twice moves the family twice.
/// </summary>
interface IMovedFamilyTransformationSetter : IFamilyAccessor
{
	/// <summary>
	/// Установить трансформацию указанного семейства.
	/// Указанная трансформация перемножается с текущей трансформацией семейства.
	/// </summary>
	/// <param name="family"> Трансформируемое семейство. </param>
	/// <param name="additionalParameters"> Дополнительные параметры передвижения объекта </param>
	/// <param name="readAccess"> Доступ к данным. </param>
	/// <param name="transformationMatrix"> Трансформация, на которую нужно сдвинуть семейство. </param>
	void TransformBy(IPredefinedFamily family, MovedObjectAdditionalParameters additionalParameters, IRepositoryReadAccess readAccess, TransformationMatrix transformationMatrix);
}
