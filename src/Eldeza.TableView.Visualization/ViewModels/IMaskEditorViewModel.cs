using Eldeza.TableView.Visualization.Substrings;

namespace Eldeza.TableView.Visualization.ViewModels;

/// <summary>
/// The view model of a mask editor window: it answers the queries of the mask being edited.
/// </summary>
public interface IMaskEditorViewModel : IMaskStateProvider;
