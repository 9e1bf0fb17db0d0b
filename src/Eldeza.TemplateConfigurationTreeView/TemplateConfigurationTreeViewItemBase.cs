/*
 * Keeps a tree item's error state and propagates it upward. HasError combines the item's own
 * message (OwnError, set by subclasses) with a flag for any child in error. When HasError really
 * changes, the parent re-scans its children, so the change ripples toward the root. A Count change
 * makes every checkable child recheck itself before the item re-aggregates.
 */
using Eldeza.TemplateConfigurationTreeView.Resources;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.WPF.Controls;

using Prisarix.Collections.WriteProtected.ReadOnly.List;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.TemplateConfigurationTreeView;

public abstract partial class TemplateConfigurationTreeViewItemBase<T>
	: FilteringTreeListBoxItem<T>, IVisibilityProvider, ITemplateConfigurationTreeViewItem, ICheckableForErrorsTemplateConfigurationTreeViewItem
		where T : FilteringTreeViewItemNode
{
	private bool _hasError;
	private bool _hasChildrenError;
	private string? _ownError;
	private readonly ITemplateConfigurationTreeViewItem? _untypedParent;

	public sealed override void FilterChildren(Predicate<FilteringTreeViewItemNode> filterAction)
	{
		// A null predicate is rejected here, and the sealed override keeps derived items from
		// skipping this guard.
		Guard.ThrowIf.Argument.IsNull(filterAction);
		base.FilterChildren(filterAction);
	}

	public virtual bool IsVisible => true;

	public bool HasError
	{
		get => _hasError;
		private set
		{
			// Returning on an unchanged value ends the upward propagation: the parent is told only
			// of a real change, so recursion stops at the first ancestor whose state is
			// unaffected.
			if (value == _hasError)
			{
				return;
			}

			_hasError = value;
			OnPropertyChanged(nameof(HasError));
			(_untypedParent as ICheckableForErrorsTemplateConfigurationTreeViewItem)?.CheckForChildrenErrors();
		}
	}

	/// <summary>
	/// The item's own message wins over the children's. With OwnError set, its text is returned;
	/// with only children in error, the shared resource text is returned; with neither, an empty
	/// string.
	/// </summary>
	public string Error => HasOwnError && OwnError != null
		? OwnError
		: HasChildrenError
			? Strings.ChildrenHaveErrors
			: string.Empty;

	[MemberNotNullWhen(true, nameof(OwnError))]
	private bool HasOwnError => OwnError != null;

	private bool HasChildrenError
	{
		get => _hasChildrenError;
		set
		{
			_hasChildrenError = value;
			HasError = HasOwnError || HasChildrenError;
			OnPropertyChanged(nameof(Error));
		}
	}

	protected string? OwnError
	{
		get => _ownError;
		set
		{
			_ownError = value;
			HasError = HasOwnError || HasChildrenError;
			OnPropertyChanged(nameof(Error));
		}
	}

    private static bool FilterByVisibilityAction(FilteringTreeViewItemNode item)
    {
		if (item is not IVisibilityProvider visibilityProvider)
		{
			return true;
		}

		return visibilityProvider.IsVisible;
    }

	public TParent GetParentOrThrow<TParent>()
		where TParent : ITemplateConfigurationTreeViewItem
	{

		return _untypedParent is TParent typedParent
				? typedParent
				: throw new InvalidOperationException($"Parent is not {typeof(TParent)}");
	}

	public bool TryGetParent(
		[MaybeNullWhen(false)] out ITemplateConfigurationTreeViewItem parent)
	{
		parent = _untypedParent;

		return parent != null;
	}

	public bool CanMoveTo(ITemplateConfigurationTreeViewMovableItem childToMove, int newIndex)
	{
		Guard.ThrowIf.Argument.IsNull(childToMove);

		// Only children of this item's node type T can be placed, and newIndex must lie in [0,
		// Children.Count). With 3 children, 0 to 2 pass and 3 fails.
		if (childToMove is not T)
		{
			return false;
		}

		return newIndex >= 0 && newIndex < Children.Count;
	}

	protected virtual void CheckChangedPropertyForErrors(string changedPropertyName)
	{
	}

	public void CheckForChildrenErrors()
	{
		var items = Items.ToReadOnly();
		HasChildrenError = items.Any(item => item is IHasErrorProvider { HasError: true });
	}

	public virtual void CheckForOwnErrors()
	{
	}

	public IEnumerable<ICheckableForErrorsTemplateConfigurationTreeViewItem> GetCheckableItems()
	{
		foreach (var item in Items.ToReadOnly())
		{
			if (item is not ICheckableForErrorsTemplateConfigurationTreeViewItem child)
			{
				continue;
			}

			yield return child;
		}
	}

	private void OnPropertyChanged(object? _, PropertyChangedEventArgs args)
	{
		// Error and HasError notifications are the results of checks, so they are ignored; passing
		// them on would make checks react to their own output.
		if (args.PropertyName is null or nameof(Error) or nameof(HasError))
		{
			return;
		}

		CheckChangedPropertyForErrors(args.PropertyName!);

		if (args.PropertyName == "Count")
		{
			// Children recheck first so that the aggregation below sees their updated HasError
			// values.
			foreach (var child in GetCheckableItems())
			{
				child.CheckForOwnErrors();
			}

			CheckForChildrenErrors();
		}
	}
}
