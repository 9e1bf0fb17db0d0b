namespace Eldeza.ProjectErrorsNotification.UI;

/// <summary>
/// The deprecated instances window's view model: removes the instances of deprecated products or restores
/// the products.
/// </summary>
public interface IDeprecatedInstancesViewModel;
