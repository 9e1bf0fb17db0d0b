using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.CloningAdapters;

/// <summary>
/// Интерфейс адаптера для клонированных пространственных объектов, ответственного за их интеграцию в клонированную модель.
/// </summary>
/// <remarks>
/// <para>
/// Может быть достаточно передать настроенную стратегию <see cref ="IConcurrentClonedSpaceObjectAdapterStrategy" />
/// в специфичный адаптер <see cref ="SpecificClonedSpaceObjectAdapter{TObject}" />,
/// однако, возможность полного переопределения создаётся для обеспечения более высокой гибкости.
/// </para>
/// <para>
/// Реализация адаптера может создавать клонированные объекты в соавтоинкрементной таблице - аналогично созданию новых объектов при обычной работе.
/// </para>
/// <para>
/// В качестве образца реализации <see cref ="IConcurrentClonedSpaceObjectAdapter" /> см. <see cref ="SpecificClonedSpaceObjectAdapter{TObject}" />.
/// </para>
/// </remarks>
public interface IConcurrentClonedSpaceObjectAdapter
{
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
	/// Такая обработка может быть выполнена, например, чтобы привести область непарамтрического представления
	/// в соответствие с непарметрическим представлением вида, на чертеже которого располагается клонируемый объект.
	/// </summary>
	/// <param name="clonedObject"> Клонированный объект. </param>
	/// <param name="destinationProduct"> Контекст объекта. </param>
	void ModifyClonedObject(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct);
}
