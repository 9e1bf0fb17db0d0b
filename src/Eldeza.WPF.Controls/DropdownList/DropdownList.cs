/*
 * A dropdown built on a button whose context menu holds the items from the ContextMenuItems
 * dependency property; the menu opens on a left press, not on a right click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Eldeza.Windows.Input.ContextMenu;
using Prisarix.Extensions;

namespace Eldeza.WPF.Controls.DropdownList;

/// <summary>
/// A dropdown list.
/// </summary>
public sealed partial class DropdownList
{
	/// <summary>
	/// Identifies the <see cref="ContextMenuItems"/> property.
	/// </summary>
	public static readonly DependencyProperty ContextMenuItemsProperty =
		DependencyProperty.Register(
			name: nameof(ContextMenuItems),
			propertyType: typeof(IReadOnlyList<ContextMenuItem>),
			ownerType: typeof(DropdownList),
			typeMetadata: new FrameworkPropertyMetadata
			{
				DefaultValue = default(IReadOnlyList<ContextMenuItem>),
				PropertyChangedCallback = OnValueChanged,
				BindsTwoWayByDefault = true
			});

	/// <summary>
	/// Initializes a new instance of the <see cref="DropdownList"/> class.
	/// </summary>
	public DropdownList()
	{
		InitializeComponent();
	}

	#region Properties

	/// <summary>
	/// Gets or sets the items shown in the dropdown list's context menu.
	/// </summary>
	public IReadOnlyList<ContextMenuItem> ContextMenuItems
	{
		// Reading the property before any value is set throws, since the registered default is
		// null.
		get => (IReadOnlyList<ContextMenuItem>?)GetValue(ContextMenuItemsProperty) ?? throw new InvalidOperationException();
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);
			SetValue(ContextMenuItemsProperty, value);
		}
	}

	#endregion

	#region Event Handlers

	private static void OnValueChanged(object sender, DependencyPropertyChangedEventArgs eventArgs)
	{
		if (sender is DropdownList view)
		{
			var button = view.Button;
			Guard.ThrowIf.Variable.IsNull(button);
			Guard.ThrowIf.Variable.IsNull(button.ContextMenu);
			button.ContextMenu.Items.Clear();
			// A null new value just empties the menu; the button is enabled only when at least one
			// item was added, so an empty list leaves it disabled.
			var contextMenuItems = eventArgs.NewValue as IReadOnlyList<ContextMenuItem> ?? Array.Empty<ContextMenuItem>();
			contextMenuItems.ForEach(item => button.ContextMenu.Items.Add(item));
			button.IsEnabled = contextMenuItems.Any();
		}
	}

	private void OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
	{
		if (e != null)
		{
			// Marking the right-button release as handled keeps it from going on to other
			// handlers.
			e.Handled = true;
		}
	}

	private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		if (sender is not Button button)
		{
			return;
		}

		// Focus moves to the button even when there is no menu to open.
		_ = button.Focus();
		if (button.ContextMenu == null)
		{
			return;
		}

		// A context menu is not part of the window's visual tree and does not inherit DataContext,
		// so it is copied before opening for the item bindings to resolve.
		button.ContextMenu.DataContext = button.DataContext;
		button.ContextMenu.IsOpen = true;
	}

	#endregion
}
