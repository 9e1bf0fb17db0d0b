using System.Windows;

namespace Eldeza.ProjectErrorsNotification.UI;

/// <summary>
///     <para>Представляет окно удаленных экземпляров компонентов.</para>
/// </summary>
public sealed partial class DeprecatedInstanceWindow :
    Window
{
    /// <summary>
    ///     <para>Инициализирует новый объект типа <see cref="DeprecatedInstanceWindow"/>.</para>
    /// </summary>
    public DeprecatedInstanceWindow(IDeprecatedInstancesViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);
        InitializeComponent();
        // The view model is set after InitializeComponent, so bindings declared in XAML resolve
        // against it.
        DataContext = viewModel;
    }
}
