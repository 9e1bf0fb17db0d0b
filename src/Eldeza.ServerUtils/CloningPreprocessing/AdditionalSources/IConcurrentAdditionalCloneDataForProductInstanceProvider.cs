using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;

/// <summary>
/// Провайдер дополнительных подлежалих копированию данных для объекта, расположенного в вида.
/// Предоставляет информацию о том, какие семейства с видами должны быть клонированы вместе с исходным объектом, и какой будет их трансформация.
/// </summary>
interface IConcurrentAdditionalCloneDataForProductInstanceProvider
{
	/// <summary>
	/// Предоставить данные об объектах, которые должны быть клонированы вместе с исходным объектом, и трансормации.
	/// </summary>
	/// <param name="productInstance"> Объект для клонирования, трансформация которого актуализируется. </param>
	/// <param name="viewsCloningContext"> Контекст видов для клонирования. </param>
	/// <param name="connection"> Соединение с хранилищем данных. </param>
	AdditionalCloneData Provide(IReadOnlyProductInstance productInstance, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection);
}
