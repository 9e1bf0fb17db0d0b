using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.Views;

/// <summary>
/// The OK and Cancel buttons of a dialog window: OK runs <see cref="AcceptCmd"/> and closes the window with a
/// <see langword="true"/> result, Cancel runs <see cref="CancelCmd"/> and closes it with <see langword="false"/>.
/// </summary>
public sealed class AcceptCancelUserControl : UserControl
{
	/// <summary>
	/// The command run when the user accepts.
	/// </summary>
	public static readonly DependencyProperty AcceptCmdProperty = DependencyProperty.Register(
		nameof(AcceptCmd), typeof(ICommand), typeof(AcceptCancelUserControl));

	/// <summary>
	/// The command run when the user cancels.
	/// </summary>
	public static readonly DependencyProperty CancelCmdProperty = DependencyProperty.Register(
		nameof(CancelCmd), typeof(ICommand), typeof(AcceptCancelUserControl));

	public AcceptCancelUserControl()
	{
		var accept = new Button { Content = Strings.Ok, IsDefault = true, Margin = new Thickness(0, 0, 5, 0), MinWidth = 80 };
		var cancel = new Button { Content = Strings.Cancel, IsCancel = true, MinWidth = 80 };
		accept.Click += (_, _) => Close(AcceptCmd, true);
		cancel.Click += (_, _) => Close(CancelCmd, false);

		var panel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
		panel.Children.Add(accept);
		panel.Children.Add(cancel);
		Content = panel;
	}

	/// <inheritdoc cref="AcceptCmdProperty"/>
	public ICommand? AcceptCmd
	{
		get => (ICommand?)GetValue(AcceptCmdProperty);
		set => SetValue(AcceptCmdProperty, value);
	}

	/// <inheritdoc cref="CancelCmdProperty"/>
	public ICommand? CancelCmd
	{
		get => (ICommand?)GetValue(CancelCmdProperty);
		set => SetValue(CancelCmdProperty, value);
	}

	private void Close(ICommand? command, bool result)
	{
		if (command is not null)
		{
			if (!command.CanExecute(null))
			{
				return;
			}

			command.Execute(null);
		}

		var window = Window.GetWindow(this);
		if (window is not null)
		{
			window.DialogResult = result;
		}
	}
}
