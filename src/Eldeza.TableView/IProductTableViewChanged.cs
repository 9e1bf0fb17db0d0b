namespace Eldeza.TableView;

/// <summary>
/// The event source of a product's table view whose rows may have changed: Eldeza.TableView.DataVisualisation's tree structure
/// provider publishes under it, the table view palette's view model listens (written from both; in
/// no file).
/// </summary>
public interface IProductTableViewChanged
{
}
