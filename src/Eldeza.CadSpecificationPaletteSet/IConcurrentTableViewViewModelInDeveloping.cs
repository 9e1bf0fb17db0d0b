using Eldeza.Specification.Visualization.ViewModel;

namespace Eldeza.CadSpecificationPaletteSet;

/// <summary>
/// The table view's view model the table view manager shows in the specification palette's control, under the
/// specification view model's contract (the shown table view is its <see cref="IConcurrentSpecificationViewModel.SpecificationViewId"/>);
/// may be used from several threads.
/// </summary>
public interface IConcurrentTableViewViewModelInDeveloping : IConcurrentSpecificationViewModel;
