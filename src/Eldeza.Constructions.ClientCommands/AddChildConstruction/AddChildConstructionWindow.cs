using System.Diagnostics.CodeAnalysis;
using System.Windows;

using Guard;

namespace Eldeza.Constructions.ClientCommands.AddChildConstruction;

/// <summary>
/// Модальное окно, которое предоставляет интерфейс для добавления дочернего конструктива в модель изделия.
/// </summary>
[SuppressMessage("ReSharper", "InheritdocConsiderUsage", Justification = "Сгенерированный код")]
public sealed partial class AddChildConstructionWindow
{
   #region Конструктор

   /// <summary>
   /// Инициализирует новый объект типа <see cref="AddChildConstructionWindow"/>.
   /// </summary>
   /// <param name="viewModel">Модель представления для мастера добавления дочернего конструктива в модель изделия.</param>
   public AddChildConstructionWindow(IConcurrentInsertChildConstructionViewModel viewModel)
   {
      Guard.ThrowIf.Argument
         .IsNull(viewModel);

      // DataContext is set before InitializeComponent so the XAML bindings find the view model as
      // soon as they are created.
      DataContext = viewModel;
      InitializeComponent();
   }

   #endregion

   /// <summary>
   /// Confirms the dialog: ShowDialog returns true.
   /// </summary>
   private void OnOkClick(object sender, RoutedEventArgs e) => DialogResult = true;
}
