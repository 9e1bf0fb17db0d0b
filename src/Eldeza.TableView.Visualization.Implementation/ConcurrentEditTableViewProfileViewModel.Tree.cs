using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.TableView.Visualization.Implementation.TreeItems;

namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// The editor's tree, built from the profile's entry in the profile cache.
/// </summary>
internal sealed partial class ConcurrentEditTableViewProfileViewModel
{
    /// <summary>
    /// Builds the profile's tree once the cache holds the profile, and the loading placeholder until then; the profile
    /// read becomes the baseline GetCurrentState compares against. The selection of the tree replaced is cleared.
    /// </summary>
    private void UpdateRootItem()
    {
        if (_profileDataCache.GetOrAddDataCacheEntry(_profileComponentId.AsUntyped()).TryGetData(out var profile))
        {
            _oldProfile = profile;
            _rootItem = _profileTreeFactory.CreateProfileTree(_profileComponentId, profile, _tableViewStructureCopier);
        }
        else
        {
            _rootItem = new EmptyTableViewProfileRootTreeItem();
        }

        SelectedTreeItem = null;
        Profiles = [_rootItem];
        OnPropertyChanged(nameof(DataLoaded));
    }

    /// <summary>
    /// A change of the edited profile's cache entry.
    /// </summary>
    private bool IsProfileChangeMessage(EventMessage<TopLevelDataCacheChangedEventArgs> message) =>
        message.EventArgs.InstanceId.Equals(_profileComponentId.AsUntyped());
}
