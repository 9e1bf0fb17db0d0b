using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common;

namespace Eldeza.Constructions.Commands;

/// <summary>
/// Привязка объекта к конструкции по конструкции-владельцу.
/// </summary>
public sealed class InstanceConstructionMapping
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	/// <param name="instanceToMapId">Идентификатор привязываемого объекта.</param>
	/// <param name="hostConstructionId">Идентификатор конструкции для привязки.</param>
	/// <param name="nestedBindingTargets">Привязки вложенных объектов.</param>
	/// <param name="nestedBindingRemovals">Удаляемые привязки вложенных объектов.</param>
	public InstanceConstructionMapping(
		ProductInstanceId instanceToMapId,
		ProductInstanceId hostConstructionId,
		NestedConstructionBindingTargets nestedBindingTargets,
		NestedConstructionBindingRemovals nestedBindingRemovals)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(instanceToMapId.IsValid);
		// The host is checked against Empty, while the mapped instance is checked through IsValid.
		Guard.ThrowIf.Argument.IsStructNotInitialized(hostConstructionId != ProductInstanceId.Empty);
		Guard.ThrowIf.Argument.IsNull(nestedBindingTargets);
		Guard.ThrowIf.Argument.IsNull(nestedBindingRemovals);

		// Every nested target must lie inside the mapped instance; one outside it fails the whole
		// mapping.
		foreach (var target in nestedBindingTargets.Targets)
		{
			var targetInstanceId = target.SourceNestedInstanceId;
			Guard.ThrowIf.Invariant.Failed(
				targetInstanceId.AsUntyped().IsInnerOf(instanceToMapId.AsUntyped()),
				"The object to bind must be nested in the instance to map"
			);
		}

		// Removals follow the same rule as targets: each unbound object must be nested in the
		// mapped instance.
		foreach (var removalInstanceId in nestedBindingRemovals.SourceNestedInstanceIds)
		{
			Guard.ThrowIf.Invariant.Failed(
				removalInstanceId.AsUntyped().IsInnerOf(instanceToMapId.AsUntyped()),
				"The object to unbind must be nested in the instance to map"
			);
		}

		InstanceToMapId = instanceToMapId;
		HostConstructionId = hostConstructionId;
		NestedBindingTargets = nestedBindingTargets;
		NestedBindingRemovals = nestedBindingRemovals;
	}

	/// <summary>
	/// Идентификатор привязываемого объекта.
	/// </summary>
	public ProductInstanceId InstanceToMapId { get; }

	/// <summary>
	/// Идентификатор конструкции для привязки.
	/// </summary>
	public ProductInstanceId HostConstructionId { get; }

	/// <summary>
	/// Привязки вложенных объектов.
	/// </summary>
	public NestedConstructionBindingTargets NestedBindingTargets { get; }

	/// <summary>
	/// Удаляемые привязки вложенных объектов.
	/// </summary>
	public NestedConstructionBindingRemovals NestedBindingRemovals { get; }
}
