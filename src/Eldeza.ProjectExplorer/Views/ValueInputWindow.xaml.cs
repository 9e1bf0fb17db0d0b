using System.Diagnostics.CodeAnalysis;
using System;
using System.Windows;
using Prisarix.Common.Guard;
using System.Windows.Input;
using Eldeza.ProjectExplorer.ViewModels;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ProjectExplorer.Views;

/// <summary>
/// Окно-диалог ввода значения.
/// </summary>
[SuppressMessage("Maintainability", "CA1506")]
public sealed partial class ValueInputWindow : Window
{
	/// <summary>
	/// Инициализирует экземпляр объекта класса <see cref="ValueInputWindow"/>.
	/// </summary>
	/// <param name="title">Заголовок диалога.</param>
	/// <param name="fieldLabel">Подпись поля.</param>
	/// <param name="watermark">Поясняющий подсказка.</param>
	/// <param name="suggestions">Предлагаемые для ввода значения.</param>
	/// <param name="valueInputViewModel">Модель представления ввода значения.</param>
	/// <exception cref="ArgumentNullException">
	/// Параметр <paramref name="title"/> содержит пустую ссылку.
	/// -или-
	/// Параметр <paramref name="fieldLabel"/> содержит пустую ссылку.
	/// -или-
	/// Параметр <paramref name="watermark"/> содержит пустую ссылку.
	/// -или-
	/// Параметр <paramref name="valueInputViewModel"/> содержит пустую ссылку.
	/// </exception>
	public ValueInputWindow(string title, string fieldLabel, string watermark, ConstantList<string> suggestions,
		IConcurrentValueInputViewModel valueInputViewModel)
	{
		Guard.ThrowIf.Argument.IsNull(title);
		Guard.ThrowIf.Argument.IsNull(fieldLabel);
		Guard.ThrowIf.Argument.IsNull(watermark);
		// suggestions is a struct, so it is checked for being initialized rather than for null. A
		// default instance is rejected.
		Guard.ThrowIf.Argument.IsStructNotInitialized(suggestions.IsValid, nameof(suggestions));
		Guard.ThrowIf.Argument.IsNull(valueInputViewModel);

		Title = title;
		DataContext = valueInputViewModel;
		// The named controls used below exist only after InitializeComponent.
		InitializeComponent();

		FieldLabel.Content = fieldLabel;

		// With no suggestions the plain text box stays visible and takes focus. The combo box is
		// left hidden.
		if (suggestions.Count == 0)
		{
			ValueTextBox.Watermark = watermark;
			FocusManager.SetFocusedElement(this, ValueTextBox);
			return;
		}

		// With suggestions, the combo box replaces the text box. Both bind Value, so the view
		// model reads the same property either way.
		ValueTextBox.Visibility = Visibility.Hidden;
		ValueComboBox.Visibility = Visibility.Visible;
		ValueComboBox.Watermark = watermark;
		ValueComboBox.ItemsSource = suggestions.AsReadOnly();
		FocusManager.SetFocusedElement(this, ValueComboBox);
	}
}
