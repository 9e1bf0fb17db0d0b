/*
 * Builds the text shown when none of the chosen objects can be bound: a fixed heading followed by
 * one reason per state kind that occurs, in enum order rather than input order.
 */
using System;
using System.Text;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Guard;

namespace Eldeza.Constructions.ClientCommands.BindToConstruction;

/// <summary>
/// Сообщение, описывающее, почему среди выбранных объектов нет пригодных для привязки.
/// </summary>
public static class UnsuitableObjectsMessage
{
	/// <summary>
	/// Used as the size of the per-kind counters, which are indexed by the enum's integer value, so
	/// the kinds must be numbered from zero without gaps.
	/// </summary>
	private static readonly int KindsCount = Enum.GetValues<ObjectConstructionStateKind>().Length;

	public static string Build(ConstantList<ObjectConstructionState> objectStates)
	{
		ThrowIf.Argument.IsStructNotInitialized(objectStates.IsValid);
		// The list must be initialized and non-empty, and every state must be unbindable, or the
		// invariant check below throws.
		ThrowIf.Argument.IsZero(objectStates.Count);

		var countByKind = new int[KindsCount];
		var kindsPresent = 0;
		foreach (var state in objectStates)
		{
			ThrowIf.Invariant.Failed(
				state.Kind != ObjectConstructionStateKind.Bindable,
				"The message describes unsuitable objects only");

			var stateKind = (int)state.Kind;
			if (countByKind[stateKind] == 0)
			{
				kindsPresent++;
			}

			countByKind[stateKind]++;
		}

		var message = new StringBuilder(Strings.NoSuitableObjects);
		for (var stateKind = 0; stateKind < countByKind.Length; stateKind++)
		{
			var count = countByKind[stateKind];
			if (count == 0)
			{
				continue;
			}

			message.AppendLine();
			message.Append(DescribeReason((ObjectConstructionStateKind)stateKind));

			// Counts appear only when more than one kind is present. Five not-found objects give a
			// single reason line, while three not-found objects and two constructions give two
			// reasons, each followed by its count.
			if (kindsPresent > 1)
			{
				message.AppendLine();
				message.AppendFormat(Strings.UnsuitableObjectsCount, StringsCountedNouns.Format(count, "ObjectsCounted"));
			}
		}

		return message.ToString();
	}

	private static string DescribeReason(ObjectConstructionStateKind kind) =>
		kind switch
		{
			ObjectConstructionStateKind.InheritedBinding => Strings.InheritedBindingHint,
			ObjectConstructionStateKind.BoundThroughOwner => Strings.BoundThroughOwnerHint,
			ObjectConstructionStateKind.Construction => Strings.ConstructionNotBindableHint,
			ObjectConstructionStateKind.InstanceWithTree => Strings.InstanceWithTreeNotBindableHint,
			ObjectConstructionStateKind.NotFound => Strings.ObjectNotFound,
			_ => throw new ArgumentOutOfRangeException(nameof(kind), kind, null)
		};
}
