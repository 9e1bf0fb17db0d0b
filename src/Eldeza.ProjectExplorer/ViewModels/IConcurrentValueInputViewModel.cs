using System.ComponentModel;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The value typed in the value input window.
/// </summary>
public interface IConcurrentValueInputViewModel : INotifyPropertyChanged
{
	string Value { get; set; }
}
