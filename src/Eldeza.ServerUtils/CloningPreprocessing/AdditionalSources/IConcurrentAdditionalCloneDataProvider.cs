using Eldeza.Functional;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ServerUtils.Cloning;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;

/// <summary>
/// Implementations are selected by the source data type, and each returns extra sources that are
/// cloned together with the given source and its transformation.
/// </summary>
interface IConcurrentAdditionalCloneDataProvider
{
	/// <summary>
	/// Идентификатор типа данных, для которых возможно предоставление дополнительных подлежалих копированию данных.
	/// </summary>
	DataTypeId SourceDataTypeId { get; }

	/// <summary>
	/// Предоставить данные об объектах, которые должны быть клонированы вместе с указанным источником, и трансормации.
	/// </summary>
	/// <param name="cloneSource"> Источник для клонирования, трансформация которого актуализируется. </param>
	/// <param name="viewsCloningContext"> Контекст видов для клонирования. </param>
	/// <param name="connection"> Соединение с хранилищем данных. </param>
	AdditionalCloneData Provide(CloneSourceWithTransformation cloneSource, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection);
}
