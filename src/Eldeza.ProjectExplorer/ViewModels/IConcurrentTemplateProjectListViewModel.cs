using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.Windows.Input.ContextMenu;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The explorer's list of project templates, one menu item (with its new-project-from-template
/// command) for each template of the template directory.
/// </summary>
public interface IConcurrentTemplateProjectListViewModel : INotifyPropertyChanged
{
	IReadOnlyList<ContextMenuItem> TemplateProjects { get; }
}
