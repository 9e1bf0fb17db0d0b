namespace Eldeza.ProjectExplorer.ViewModels.TreeItems;

/// <summary>
/// Fills a project's repository item with the project's folders and products, and keeps it in step with the
/// project's data while the subscriber lives.
/// </summary>
public interface IRepositoryItemSubscriber
{
}
