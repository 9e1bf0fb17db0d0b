using Eldeza.ProjectExplorer.ViewModels;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Eldeza.ProjectExplorer.Views;

/// <summary>
/// Окно-диалог переименования параметра.
/// </summary>
[SuppressMessage("Maintainability", "CA1506")]
public sealed partial class RenameOptionWindow
{
	/// <summary>
	/// Инициализирует экземпляр объекта класса <see cref="RenameOptionWindow"/>.
	/// </summary>
	/// <param name="viewModel">Модель представления переименования параметра.</param>
	/// <exception cref="ArgumentNullException">Параметр <paramref name="viewModel"/> содержит пустую ссылку.</exception>
	public RenameOptionWindow(RenameOptionViewModel viewModel)
	{
		Guard.ThrowIf.Argument.IsNull(viewModel);

		// DataContext is set before InitializeComponent so the name box binding has its source
		// when it is created.
		DataContext = viewModel;
		InitializeComponent();

		// NameTextBox exists only after InitializeComponent, so this check must follow it.
		Guard.ThrowIf.Field.IsNull(NameTextBox, nameof(NameTextBox));
		// The whole text is selected once the box is loaded, so typing replaces the current name.
		// Doing this earlier could run before the bound text arrives.
		NameTextBox.Loaded += (_, _) => NameTextBox.Select(0, NameTextBox.Text.Length);
	}
}
