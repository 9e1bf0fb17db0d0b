using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ProjectExplorer.Views;

/// <summary>
/// Элемент управления представления настроек расположения проекта.
/// </summary>
[SuppressMessage("Maintainability", "CA1506")]
public sealed partial class ProjectLocationSettingsControl
{
	/// <summary>
	/// Инициализирует экземпляр объекта класса <see cref="ProjectLocationSettingsControl"/>.
	/// </summary>
	public ProjectLocationSettingsControl() => InitializeComponent();
}
