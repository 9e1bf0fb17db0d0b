using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;

/// <summary>
/// Валидатор источника для клонирования.
/// </summary>
interface IConcurrentCloneSourceValidator
{
	/// <summary>
	/// Идентификатор типа данных, для которых возможна валидация клонирования.
	/// </summary>
	DataTypeId SourceDataTypeId { get; }

	/// <summary>
	/// Проверить возможность клонирования указанного объекта.
	/// </summary>
	/// <param name="destinationProduct"> Контекст для вставки клона. </param>
	/// <param name="viewCloningContext"> Контекст видов для клонирования. </param>
	/// <param name="cloneSource"> Объект, который возможно следует клонировать. </param>
	/// <param name="connection"> Соединение с хранилищем данных. </param>
	/// <param name="cloneableObjectChecker"> Проверщик возможности копирования объекта. </param>
	/// <param name="errorDescription"> Описание всех преград для клонирования объекта. </param>
	bool CanClone(
		IReadOnlyProduct destinationProduct,
		ViewsCloningContext viewCloningContext,
		IReadOnlyRepositoryObject cloneSource,
		IRepositoryReadAccess connection,
		ICloneableObjectChecker cloneableObjectChecker,
		out string errorDescription);
}
