/*
 * Turns one object's construction state into a row of the bind window: a display name, whether it
 * can be bound, the outcome of binding it to the construction selected in the tree, and a tail
 * text and hint describing its current binding. Rows are built through Of, which resolves a
 * caption for the construction the object is already bound to, either directly or through its
 * owner. The flag read by Outcome and the bindable tail changes only through
 * ShowSelectedConstruction, so a row reflects the tree's selection only after that call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.DataProvider;
using Guard;

namespace Eldeza.Constructions.ClientCommands.BindToConstruction;

/// <summary>
/// Строка окна привязки в состоянии, зависящем от выбранной в дереве сборки.
/// </summary>
public sealed class ObjectStateRow
{
	private readonly ObjectConstructionState _state;
	private readonly string _boundConstructionCaption;

	/// <summary>
	/// True when the object's current construction is the node selected in the tree; it is updated
	/// only by ShowSelectedConstruction.
	/// </summary>
	private bool _isOnSelectedConstruction;

	private ObjectStateRow(ObjectConstructionState state, string boundConstructionCaption)
	{
		_state = state;
		_boundConstructionCaption = boundConstructionCaption;
	}

	public ProductInstanceId Id => _state.Id;

	/// <summary>
	/// A row whose object was not found shows a fixed localized name, while its hint carries the
	/// stored name.
	/// </summary>
	public string Name =>
		IsFound
			? _state.Name
			: Strings.ObjectNotFound;

	public bool IsSuitable => _state.Kind == ObjectConstructionStateKind.Bindable;

	/// <summary>
	/// Unsuitable objects are never bound. A suitable object already on the selected construction
	/// stays unchanged, and any other suitable object binds.
	/// </summary>
	public BindOutcome Outcome =>
		!IsSuitable
			? BindOutcome.NotBound
			: !_isOnSelectedConstruction
				? BindOutcome.Binds
				: BindOutcome.Unchanged;

	/// <summary>
	/// A kind whose matching TryGet call fails falls through to the default arm and throws, as does
	/// any unlisted kind.
	/// </summary>
	public TextWithNames Tail =>
		_state.Kind switch
		{
			ObjectConstructionStateKind.Bindable => DescribeCurrentConstruction(),
			ObjectConstructionStateKind.InheritedBinding when _state.TryGetInheritedBinding(out var boundConstruction) =>
				DescribeInheritedBinding(boundConstruction),
			ObjectConstructionStateKind.BoundThroughOwner when _state.TryGetBoundThroughOwner(out var boundOwnerName, out _) =>
				TextWithNames.Format(Strings.BindConstructionSetByOwner, TextWithNames.Name(boundOwnerName)),
			ObjectConstructionStateKind.Construction => TextWithNames.Plain(Strings.ConstructionNotBindable),
			ObjectConstructionStateKind.InstanceWithTree => TextWithNames.Plain(Strings.InstanceWithTreeNotBindable),
			ObjectConstructionStateKind.NotFound => TextWithNames.Empty,
			_ => throw new InvalidOperationException("The object state does not hold the data of its kind")
		};

	public TextWithNames Hint =>
		_state.Kind switch
		{
			ObjectConstructionStateKind.Bindable => TextWithNames.Empty,
			ObjectConstructionStateKind.InheritedBinding => TextWithNames.Plain(Strings.InheritedBindingHint),
			ObjectConstructionStateKind.BoundThroughOwner when _state.TryGetBoundThroughOwner(
				out var boundOwnerName, out var boundConstruction) =>
				DescribeBoundOwner(boundOwnerName, boundConstruction),
			ObjectConstructionStateKind.Construction => TextWithNames.Plain(Strings.ConstructionNotBindableHint),
			ObjectConstructionStateKind.InstanceWithTree => TextWithNames.Plain(Strings.InstanceWithTreeNotBindableHint),
			ObjectConstructionStateKind.NotFound => TextWithNames.Plain(_state.Name),
			_ => throw new InvalidOperationException("The object state does not hold the data of its kind")
		};

	internal bool IsFound => _state.Kind != ObjectConstructionStateKind.NotFound;

	internal static ObjectStateRow Of(ObjectConstructionState state, SelectableConstructionTree tree)
	{
		ThrowIf.Argument.IsNull(state);
		ThrowIf.Argument.IsNull(tree);

		// The caption is set only when the object has a bound construction (its own current one,
		// else its owner's) that has an existing name. The tree's caption for that id is preferred
		// and the plain name is the fallback; otherwise the caption is null.
		return TryGetBoundConstruction(state, out var boundConstruction)
				&& boundConstruction.TryGetExistingName(out var boundConstructionName)
			? new ObjectStateRow(
				state,
				tree.TryGetCaption(boundConstruction.Id, out var caption) ? caption : boundConstructionName)
			: new ObjectStateRow(state, null);
	}

	public bool HasCurrentConstruction(ProductInstanceId constructionId) =>
		_state.TryGetCurrentConstruction(out var currentConstruction) && currentConstruction.Id == constructionId;

	/// <summary>
	/// A null construction clears the flag. Returns true only when the flag changed, signalling
	/// that Outcome and Tail may now read differently.
	/// </summary>
	internal bool ShowSelectedConstruction(SelectableConstructionNode? construction)
	{
		var isOnSelectedConstruction = construction != null && HasCurrentConstruction(construction.Id);
		if (_isOnSelectedConstruction == isOnSelectedConstruction)
		{
			return false;
		}

		_isOnSelectedConstruction = isOnSelectedConstruction;
		return true;
	}

	/// <summary>
	/// Prefers the object's own current construction over the one it gets through its owner.
	/// </summary>
	private static bool TryGetBoundConstruction(
		ObjectConstructionState state,
		[NotNullWhen(true)] out CurrentConstruction? boundConstruction)
	{
		if (state.TryGetCurrentConstruction(out var currentConstruction))
		{
			boundConstruction = currentConstruction;
			return true;
		}

		if (state.TryGetBoundThroughOwner(out _, out var ownerConstruction))
		{
			boundConstruction = ownerConstruction;
			return true;
		}

		boundConstruction = null;
		return false;
	}

	/// <summary>
	/// The checks run in order: being on the selected construction wins, then a resolved caption.
	/// Without a caption, a current construction has no existing name, so it is described as
	/// removed, by name if one was kept.
	/// </summary>
	private TextWithNames DescribeCurrentConstruction()
	{
		if (_isOnSelectedConstruction)
		{
			return TextWithNames.Plain(Strings.BindAlreadyOnSelectedConstruction);
		}

		if (_boundConstructionCaption != null)
		{
			return TextWithNames.Format(Strings.BoundToConstruction, TextWithNames.Name(_boundConstructionCaption));
		}

		if (!_state.TryGetCurrentConstruction(out var construction))
		{
			return TextWithNames.Empty;
		}

		return construction.TryGetRemovedName(out var constructionName)
			? TextWithNames.Format(Strings.BoundToRemovedConstruction, TextWithNames.Name(constructionName))
			: TextWithNames.Plain(Strings.BoundToRemovedConstructionWithoutName);
	}

	/// <summary>
	/// Unlike the bindable case, no tree caption is used here: an existing name comes first, then a
	/// removed name, then a nameless text.
	/// </summary>
	private static TextWithNames DescribeInheritedBinding(CurrentConstruction boundConstruction)
	{
		if (boundConstruction.TryGetExistingName(out var constructionName))
		{
			return TextWithNames.Format(Strings.InheritedBinding, TextWithNames.Name(constructionName));
		}

		return boundConstruction.TryGetRemovedName(out var removedName)
			? TextWithNames.Format(Strings.InheritedBindingToRemovedConstruction, TextWithNames.Name(removedName))
			: TextWithNames.Plain(Strings.InheritedBindingWithoutName);
	}

	/// <summary>
	/// The caption used here comes from the owner's construction whenever Of found no current
	/// construction on the object itself.
	/// </summary>
	private TextWithNames DescribeBoundOwner(string boundOwnerName, CurrentConstruction boundConstruction)
	{
		var ownerName = TextWithNames.Name(boundOwnerName);

		if (_boundConstructionCaption != null)
		{
			return TextWithNames.Format(Strings.BindOwnerBoundHint, ownerName, TextWithNames.Name(_boundConstructionCaption));
		}

		return boundConstruction.TryGetRemovedName(out var removedName)
			? TextWithNames.Format(Strings.BindOwnerBoundToRemovedConstructionHint, ownerName, TextWithNames.Name(removedName))
			: TextWithNames.Format(Strings.BindOwnerBoundToRemovedConstructionWithoutNameHint, ownerName);
	}
}
