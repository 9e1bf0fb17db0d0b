using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.Windows.Input.ContextMenu;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The explorer's list of recent projects, one menu item (with its open command) for each.
/// </summary>
public interface IConcurrentLastUsedProjectsViewModel : INotifyPropertyChanged
{
	IReadOnlyList<ContextMenuItem> Projects { get; }
}
