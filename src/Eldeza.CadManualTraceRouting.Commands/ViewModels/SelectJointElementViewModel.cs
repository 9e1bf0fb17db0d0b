/*
 * Shows a filterable list of joint elements for the user to pick from. The constructor wraps each
 * product in a UsedJointElementViewModel, loads them into an observable filtered storage,
 * preselects the first one and exposes the storage's filtered view. Setting JointElementsFilter
 * hands the text to a filtering tree provider bound to that same storage, so
 * AvailableJointElements follows the filter.
 */
using Eldeza.TraceRouting.Controls;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels;

public sealed class SelectJointElementViewModel : INotifyPropertyChanged
{
    private readonly FilteringTreeProvider<UsedJointElementViewModel> _jointElementsFilterProvider = new();

    public SelectJointElementViewModel( ConstantList<TraceRoutingNamedProduct> jointElementProducts )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized( jointElementProducts.IsValid );

        ObservableFilteredListStorage<UsedJointElementViewModel> jointElements = new( null, jointElementProducts.Count );
        ((ObservableFilteredListStorageBase<UsedJointElementViewModel>) jointElements).AddRange(
            jointElementProducts.ToList( jointElementProduct => new UsedJointElementViewModel(
                jointElementProduct ) ) );

        // The preselection reads the unfiltered view, so it does not depend on the filter. It is
        // null when there are no products.
        SelectedJointElement = ((ObservableFilteredListStorageBase<UsedJointElementViewModel>) jointElements)
            .NotFilteredListView.FirstOrDefault();
        AvailableJointElements = ((ObservableFilteredListStorageBase<UsedJointElementViewModel>) jointElements)
            .FilteredObservableListView;

        // The provider is bound only after the items are added.
        _jointElementsFilterProvider.SetTree( jointElements );
    }

#region INotifyPropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;

#endregion

    public string JointElementsFilter
    {
        get => _jointElementsFilterProvider.Filter;
        set
        {
            Guard.ThrowIf.Argument.IsNull( value );

            _jointElementsFilterProvider.Filter = value;

            OnPropertyChanged();
        }
    }

    public IReadOnlyList<UsedJointElementViewModel> AvailableJointElements { get; }

    /// <summary>
    /// Setting this raises no PropertyChanged; only JointElementsFilter notifies.
    /// </summary>
    public UsedJointElementViewModel SelectedJointElement { get; set; }

    private void OnPropertyChanged( [CallerMemberName] string? propertyName = null )
    {
        PropertyChanged?.Invoke( this, new(
            propertyName ) );
    }
}
