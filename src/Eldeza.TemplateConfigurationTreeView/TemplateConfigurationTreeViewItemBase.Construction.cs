using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.TemplateConfigurationTreeView;

public abstract partial class TemplateConfigurationTreeViewItemBase<T>
{
	/// <summary>
	/// A root item has no parent. Children that report themselves invisible are filtered out, and
	/// every property change of the item is checked for errors.
	/// </summary>
	protected TemplateConfigurationTreeViewItemBase(string name, ITemplateConfigurationTreeViewItem? parent)
		: base(name)
	{
		_untypedParent = parent;
		FilterChildren(FilterByVisibilityAction);
		PropertyChanged += OnPropertyChanged;
	}

	/// <summary>
	/// A child moves one place within this item's children; the first cannot move up, the last
	/// cannot move down, and an item that is not a child cannot move at all.
	/// </summary>
	public bool CanMoveUp(ITemplateConfigurationTreeViewMovableItem childToMove)
	{
		int index = IndexOfChild(childToMove);
		return index != -1 && CanMoveTo(childToMove, index - 1);
	}

	public void MoveUp(ITemplateConfigurationTreeViewMovableItem childToMove)
	{
		Guard.ThrowIf.Argument.IsNull(childToMove);
		base.MoveUp((T)childToMove);
	}

	public bool CanMoveDown(ITemplateConfigurationTreeViewMovableItem childToMove)
	{
		int index = IndexOfChild(childToMove);
		return index != -1 && CanMoveTo(childToMove, index + 1);
	}

	public void MoveDown(ITemplateConfigurationTreeViewMovableItem childToMove)
	{
		Guard.ThrowIf.Argument.IsNull(childToMove);
		base.MoveDown((T)childToMove);
	}

	private int IndexOfChild(ITemplateConfigurationTreeViewMovableItem childToMove)
	{
		Guard.ThrowIf.Argument.IsNull(childToMove);

		for (int index = 0; index < Items.Count; index++)
		{
			if (ReferenceEquals(Items[index], childToMove))
			{
				return index;
			}
		}

		return -1;
	}
}
