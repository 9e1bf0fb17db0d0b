namespace Eldeza.Specification.Visualization.ViewModel;

/// <summary>
/// The specification view model the legacy specification palette takes; may be used from several
/// threads.
/// </summary>
public interface IConcurrentSpecificationViewModelToBeDeleted : IConcurrentSpecificationViewModel;
