namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The code and the title typed in the code and title input window.
/// </summary>
public interface IConcurrentCodeAndTitleInputViewModel
{
	string Code { get; set; }

	string Title { get; set; }
}
