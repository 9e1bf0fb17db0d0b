using Eldeza.Constructions.Commands.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Команда корректировки привязок объектов к конструкциям модели, которые содержат
/// неверные привязки вложенных объектов.
/// </summary>
public sealed class FixConstructionMappingsCommand : IFallibleRepositoryCommand<EmptyOutput>
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="hostProductId">Идентификатор модели конструкций.</param>
	/// <param name="mappings">Перепривязываемые объекты.</param>
	/// <param name="instanceToRemoveIds">Идентификаторы объектов для удаления.</param>
	private FixConstructionMappingsCommand(
		ModelId hostProductId,
		ConstantList<InstanceConstructionMapping> mappings,
		ConstantSet<ProductInstanceId> instanceToRemoveIds)
	{
		HostProductId = hostProductId;
		Mappings = mappings;
		InstanceToRemoveIds = instanceToRemoveIds;
	}

	/// <inheritdoc/>
	public string Name => Strings.FixConstructionMappingsCommand;

	/// <summary>
	/// Идентификатор модели конструкций.
	/// </summary>
	public ModelId HostProductId { get; }

	/// <summary>
	/// Перепривязываемые объекты.
	/// </summary>
	public ConstantList<InstanceConstructionMapping> Mappings { get; }

	/// <summary>
	/// Ids of instances to remove; none of them appears among the mapped instances in Mappings.
	/// </summary>
	public ConstantSet<ProductInstanceId> InstanceToRemoveIds { get; }

	/// <summary>
	/// Построитель команды корректировки некорректных привязок.
	/// </summary>
	public sealed class Builder
	{
		private readonly ModelId _hostProductId;

		/// <summary>
		/// Holds the ids already mapped, so duplicates and overlap with removals are found without
		/// scanning the mappings list.
		/// </summary>
		private readonly HashSet<ProductInstanceId> _instanceToMapIds = [];

		private ConstantList<InstanceConstructionMapping>.Builder _mappings =
			ConstantList.CreateBuilder<InstanceConstructionMapping>(0);

		private ConstantSet<ProductInstanceId>.Builder _instanceToRemoveIds =
			ConstantSet.CreateBuilder<ProductInstanceId>(0);


		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="hostProductId">Идентификатор модели конструкций.</param>
		public Builder(ModelId hostProductId)
		{
			_hostProductId = hostProductId;
		}


		/// <summary>
		/// Добавление объекта для перепривязки.
		/// </summary>
		/// <param name="mapping">Перепривязываемый объект.</param>
		public void AddMapping(InstanceConstructionMapping mapping)
		{
			Guard.ThrowIf.Argument.IsNull(mapping);
			// A mapped instance may not also be queued for removal; AddInstanceToRemove checks the
			// same rule from the other side, so the order of the two calls does not matter.
			Guard.ThrowIf.Invariant.Failed(!_instanceToRemoveIds.Contains(mapping.InstanceToMapId),
				"An instance to remove is not mapped");
			// HashSet.Add returns false for a repeat, so a second mapping for the same instance
			// fails here before it reaches the list.
			Guard.ThrowIf.Invariant.Failed(_instanceToMapIds.Add(mapping.InstanceToMapId),
				"Each instance is mapped only once");

			_mappings.Add(mapping);
		}

		/// <summary>
		/// Добавление объекта для удаления из модели.
		/// </summary>
		/// <param name="instanceToRemoveId">Идентификатор удаляемого объекта.</param>
		public void AddInstanceToRemove(ProductInstanceId instanceToRemoveId)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(instanceToRemoveId.IsValid);
			Guard.ThrowIf.Invariant.Failed(!_instanceToMapIds.Contains(instanceToRemoveId),
				"An instance to remove is not mapped");
			Guard.ThrowIf.Invariant.Failed(_instanceToRemoveIds.Add(instanceToRemoveId),
				"Each instance is removed only once");
		}

		/// <summary>
		/// Создание команды.
		/// </summary>
		/// <returns>Команда.</returns>
		public FixConstructionMappingsCommand Build()
		{
			// An empty command is refused: at least one mapping or one removal must have been
			// added.
			Guard.ThrowIf.Invariant.Failed(_mappings.Count > 0 || _instanceToRemoveIds.Count > 0,
				"The command maps or removes at least one instance");

			// The builders are handed over with MoveToConstant, so Build is meant to be called
			// once per builder.
			return new FixConstructionMappingsCommand(_hostProductId,
				_mappings.MoveToConstant(),
				_instanceToRemoveIds.MoveToConstant());
		}
	}
}
