using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

/// <summary>
/// Implementations are selected by family base type, and the clone map lets the setter resolve
/// source-to-clone references while applying the transform.
/// </summary>
interface IClonedFamilyTransformationSetter : IFamilyAccessor
{
	/// <summary>
	/// Трансформировать клонированное семейство, в соответствии с указанными параметрами
	/// </summary>
	/// <param name="readAccess"> Доступ к данным. </param>
	/// <param name="sourceFamily"> Семейство-источник. </param>
	/// <param name="clonedFamily"> Клонированное семейство. </param>
	/// <param name="transformBy"> Трансформация, с которой семейство будет. </param>
	/// <param name="cloneMap"> Карта клонируемых объектов. </param>
	void TransformClonedFamily(IRepositoryReadAccess readAccess, IReadOnlyPredefinedFamily sourceFamily, IPredefinedFamily clonedFamily, TransformationMatrix transformBy, ICloneMap cloneMap);
}
