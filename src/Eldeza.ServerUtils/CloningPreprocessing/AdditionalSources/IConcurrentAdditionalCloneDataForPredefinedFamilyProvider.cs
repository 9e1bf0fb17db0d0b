using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;

/// <summary>
/// Провайдер дополнительных подлежалих копированию данных для семейства определённого типа.
/// Предоставляет информацию о том, какие семейства с видами должны быть клонированы вместе с исходным семейством, и какой будет их трансформация.
/// </summary>
interface IConcurrentAdditionalCloneDataForPredefinedFamilyProvider
{
	/// <summary>
	/// Тип семейства, для которого возможно предоставление дополнительных подлежалих копированию данных.
	/// </summary>
	Type FamilyBaseType { get; }
	
	/// <summary>
	/// Предоставить данные об объектах, которые должны быть клонированы вместе с исходным семейством, и трансормации.
	/// </summary>
	/// <param name="family"> Семейство, трансформация которого актуализируется. </param>
	/// <param name="transformBy"> Трансформация, с которой семейство будет. </param>
	/// <param name="viewsCloningContext"> Контекст видов для клонирования. </param>
	/// <param name="connection"> Соединение с хранилищем данных. </param>
	AdditionalCloneData Provide(IReadOnlyPredefinedFamily family, TransformationMatrix transformBy, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection);
}
