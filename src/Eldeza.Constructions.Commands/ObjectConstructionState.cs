using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Состояние привязки объекта к конструкции.
/// </summary>
public sealed class ObjectConstructionState
{
	private readonly CurrentConstruction? _construction;
	private readonly string? _boundOwnerName;


	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="id">Идентификатор объекта.</param>
	/// <param name="name">Имя объекта.</param>
	/// <param name="kind">Вид состояния.</param>
	/// <param name="construction">Конструкция, связанная с состоянием объекта.</param>
	/// <param name="boundOwnerName">Отображаемое имя ближайшего степного владельца, через
	/// которого указан объект привязки.</param>
	private ObjectConstructionState(
		ProductInstanceId id,
		string name,
		ObjectConstructionStateKind kind,
		CurrentConstruction? construction,
		string? boundOwnerName)
	{
		Id = id;
		Name = name;
		Kind = kind;
		_construction = construction;
		_boundOwnerName = boundOwnerName;
	}


	/// <summary>
	/// Идентификатор объекта.
	/// </summary>
	public ProductInstanceId Id { get; }

	/// <summary>
	/// Имя объекта.
	/// </summary>
	public string Name { get; }

	/// <summary>
	/// Вид состояния.
	/// </summary>
	public ObjectConstructionStateKind Kind { get; }


	/// <summary>
	/// Создание состояния объекта с явной возможностью выбрать текущую конструкцию.
	/// </summary>
	/// <param name="id">Идентификатор объекта.</param>
	/// <param name="name">Имя объекта.</param>
	/// <param name="currentConstruction">Текущая конструкция объекта, возможно отсутствующая.</param>
	/// <returns>Состояние объекта.</returns>
	public static ObjectConstructionState Bindable(ProductInstanceId id, string name,
		Optional<CurrentConstruction> currentConstruction)
	{
		Guard.ThrowIf.Argument.IsNull(name);

		// An absent current construction becomes null, so TryGetCurrentConstruction returns false
		// for a Bindable state with no construction.
		return new ObjectConstructionState(id, name, ObjectConstructionStateKind.Bindable,
			currentConstruction.HasValue ? currentConstruction.Value : null, null);
	}

	/// <summary>
	/// Создание состояния объекта, явно пропагированного от родителя с его конструкцией.
	/// </summary>
	/// <param name="id">Идентификатор объекта.</param>
	/// <param name="name">Имя объекта.</param>
	/// <param name="boundConstruction">Связанная конструкция.</param>
	/// <returns>Состояние объекта.</returns>
	public static ObjectConstructionState InheritedBinding(ProductInstanceId id, string name,
		CurrentConstruction boundConstruction)
	{
		Guard.ThrowIf.Argument.IsNull(name);
		Guard.ThrowIf.Argument.IsNull(boundConstruction);

		return new ObjectConstructionState(id, name, ObjectConstructionStateKind.InheritedBinding,
			boundConstruction, null);
	}

	/// <summary>
	/// Создание состояния объекта, привязанного через имя ближайшего степного владельца.
	/// </summary>
	/// <param name="id">Идентификатор объекта.</param>
	/// <param name="name">Имя объекта.</param>
	/// <param name="boundOwnerName">Имя ближайшего степного владельца, через которого указан
	/// объект привязки.</param>
	/// <param name="boundConstruction">Связанная конструкция.</param>
	/// <returns>Состояние объекта.</returns>
	public static ObjectConstructionState BoundThroughOwner(ProductInstanceId id, string name,
		string boundOwnerName, CurrentConstruction boundConstruction)
	{
		Guard.ThrowIf.Argument.IsNull(name);
		Guard.ThrowIf.Argument.IsNull(boundOwnerName);
		Guard.ThrowIf.Argument.IsNull(boundConstruction);

		return new ObjectConstructionState(id, name, ObjectConstructionStateKind.BoundThroughOwner,
			boundConstruction, boundOwnerName);
	}

	/// <summary>
	/// Создание состояния объекта, привязанного к конструкции через родителя.
	/// </summary>
	/// <param name="id">Идентификатор объекта.</param>
	/// <param name="name">Имя объекта.</param>
	/// <returns>Состояние объекта.</returns>
	public static ObjectConstructionState Construction(ProductInstanceId id, string name)
	{
		Guard.ThrowIf.Argument.IsNull(name);

		// Construction and InstanceWithTree states carry no construction and no owner name, so
		// every TryGet accessor returns false for them.
		return new ObjectConstructionState(id, name, ObjectConstructionStateKind.Construction, null, null);
	}

	/// <summary>
	/// Создание состояния объекта, при котором у него уже имеется дерево объектов.
	/// </summary>
	/// <param name="id">Идентификатор объекта.</param>
	/// <param name="name">Имя объекта.</param>
	/// <returns>Состояние объекта.</returns>
	public static ObjectConstructionState InstanceWithTree(ProductInstanceId id, string name)
	{
		Guard.ThrowIf.Argument.IsNull(name);

		return new ObjectConstructionState(id, name, ObjectConstructionStateKind.InstanceWithTree, null, null);
	}

	/// <summary>
	/// Создание состояния объекта, когда переданный идентификатор объекта не найден.
	/// </summary>
	/// <param name="id">Идентификатор объекта.</param>
	/// <returns>Состояние объекта.</returns>
	public static ObjectConstructionState NotFound(ProductInstanceId id)
	{
		// No name is known for a missing object, so the id's text stands in as the name and Name
		// is never null.
		return new ObjectConstructionState(id, id.ToString(), ObjectConstructionStateKind.NotFound, null,
			null);
	}


	/// <summary>
	/// Попытка получения связанной конструкции.
	/// </summary>
	/// <param name="construction">Конструкция.</param>
	/// <returns>Если конструкция доступна для выбранного состояния объекта, возвращает истину,
	/// иначе ложь.</returns>
	public bool TryGetCurrentConstruction([MaybeNullWhen(false)] out CurrentConstruction construction)
	{
		// The construction field is shared by several kinds; this accessor returns it only for
		// Bindable, so InheritedBinding or BoundThroughOwner data never leaks out here.
		construction = Kind == ObjectConstructionStateKind.Bindable ? _construction : null;
		return construction is not null;
	}

	/// <summary>
	/// Попытка получения дополнительных данных привязки, унаследованной от родителя.
	/// </summary>
	/// <param name="boundConstruction">Связанная конструкция или null, если данное состояние объекта
	/// не является наследованной привязкой.</param>
	/// <returns>Если конструкция для данного состояния объекта доступна, возвращает истину, иначе - ложь.</returns>
	public bool TryGetInheritedBinding([MaybeNullWhen(false)] out CurrentConstruction boundConstruction)
	{
		// Returns the construction only for the InheritedBinding kind, even though other kinds
		// also set the field.
		boundConstruction = Kind == ObjectConstructionStateKind.InheritedBinding ? _construction : null;
		return boundConstruction is not null;
	}

	/// <summary>
	/// Попытка получения данных привязки через имя ближайшего степного владельца.
	/// </summary>
	/// <param name="boundOwnerName">Имя ближайшего степного владельца, через который указан
	/// объект привязки или null, если данное состояние объекта не является привязкой через
	/// владельца по имени.</param>
	/// <param name="boundConstruction">Связанная конструкция.</param>
	/// <returns>Если конструкция для данного состояния объекта доступна, возвращает истину, иначе - ложь.</returns>
	public bool TryGetBoundThroughOwner([MaybeNullWhen(false)] out string boundOwnerName,
		[MaybeNullWhen(false)] out CurrentConstruction boundConstruction)
	{
		// This accessor does not check Kind; it relies on BoundThroughOwner being the only factory
		// that sets both fields.
		if (_boundOwnerName is null || _construction is null)
		{
			boundOwnerName = null;
			boundConstruction = null;

			return false;
		}

		boundOwnerName = _boundOwnerName;
		boundConstruction = _construction;

		return true;
	}
}
