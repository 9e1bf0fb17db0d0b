using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.CloningAdapters;

/// <summary>
/// Интерфейс стратегии, определяющей поведение адаптера для клонированных пространственных объектов определённого типа.
/// </summary>
public interface IConcurrentClonedSpaceObjectAdapterStrategy
{
	/// <summary>
	/// Идентификатор типа данных клонированного объекта.
	/// </summary>
	DataTypeId DataTypeId { get; }

	/// <summary>
	/// Добавить свежесозданный клонированный объект в модель.
	/// </summary>
	void AddClonedObjectToModel(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct, IProductView destinationView);

	/// <summary>
	/// Преобразовать клонированный объект.
	/// </summary>
	void TransformClonedObject(IRepositoryReadAccess readAccess, ICloneMap cloneMap, ClonePair clonePair, TransformationMatrix transformBy);

	/// <summary>
	/// Обработать клонированный объект.
	/// Такая обработка может быть выполнена, например, чтобы привести пользовательское непарамтрическое представление объекта
	/// в соответствие с непарметрическим представлением вида, на чертеже которого располагается объект.
	/// </summary>
	/// <param name="clonedObject"> Клонированный объект. </param>
	/// <param name="destinationProduct"> Контекст объекта. </param>
	void ModifyClonedObject(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct);
}
