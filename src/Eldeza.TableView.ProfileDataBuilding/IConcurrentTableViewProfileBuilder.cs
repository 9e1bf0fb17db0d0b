namespace Eldeza.TableView.ProfileDataBuilding;

/// <summary>
/// Builds a table view profile from the families of a table view profile product.
/// </summary>
public interface IConcurrentTableViewProfileBuilder
{
    TableViewProfile Build(TableViewProfileBuildInput input);
}
