/*
 * Holds a capacity-limited list of recent product ids and exposes, as an observable read-only
 * list, only the ids the current filter allows, each wrapped in a view model. The constructor,
 * Add, Remove and SetProductFilter all rebuild the visible list from scratch and raise a Reset, so
 * bound views reload wholesale. The visible list always ends with
 * TraceProductViewModel.NewProductSelection, so Count is at least one even when no recent product
 * passes the filter.
 */
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using System.Collections;
using System.Collections.Specialized;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels;

internal sealed class FilteringLimitedTraceProductsCollection
    : IReadOnlyList<TraceProductViewModel>, INotifyCollectionChanged
{
    /// <summary>
    /// This list is the source of truth; _availableTraceProducts is derived from it and the filter
    /// on every rebuild.
    /// </summary>
    private readonly LimitedList<ProductId>                  _allRecentTraceProducts;
    private readonly List<TraceProductViewModel>             _availableTraceProducts = new();
    private readonly Func<ProductId, TraceProductViewModel>  _traceProductViewModelFactory;

    private IRoutedProductFilter _productFilter;

    public FilteringLimitedTraceProductsCollection(
        int capacity,
        IEnumerable<ProductId> allRecentProductIds,
        Func<ProductId, TraceProductViewModel> traceProductViewModelFactory,
        IRoutedProductFilter productFilter )
    {
        Guard.ThrowIf.Argument.IsNull( traceProductViewModelFactory );
        Guard.ThrowIf.Argument.IsNull( productFilter );
        Guard.ThrowIf.Argument.IsNull( allRecentProductIds );

        _productFilter = productFilter;
        _traceProductViewModelFactory = traceProductViewModelFactory;
        _allRecentTraceProducts = new LimitedList<ProductId>( allRecentProductIds, capacity );

        RegenerateAvailableTraceProducts();
    }

#region INotifyCollectionChanged

    /// <summary>
    /// Listeners only ever receive Reset, never item-level add or remove actions.
    /// </summary>
    public event NotifyCollectionChangedEventHandler CollectionChanged;

#endregion

    /// <summary>
    /// Unfiltered, so it includes ids the current filter hides.
    /// </summary>
    public IReadOnlyList<ProductId> AllRecentTraceProducts => _allRecentTraceProducts;

    public int Count => _availableTraceProducts.Count;

    public TraceProductViewModel this[ int index ] => _availableTraceProducts[ index ];

    public void Add( ProductId productId )
    {
        _allRecentTraceProducts.Add( productId );

        RegenerateAvailableTraceProducts();
    }

    public void Remove( ProductId productId )
    {
        _allRecentTraceProducts.Remove( productId );

        RegenerateAvailableTraceProducts();
    }

    public void SetProductFilter( IRoutedProductFilter productFilter )
    {
        Guard.ThrowIf.Argument.IsNull( productFilter );

        _productFilter = productFilter;

        RegenerateAvailableTraceProducts();
    }

    public IEnumerator<TraceProductViewModel> GetEnumerator()
        => _availableTraceProducts.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator()
        => GetEnumerator();

    private void RegenerateAvailableTraceProducts()
    {
        // The factory is called again for each allowed id on every rebuild, so a change to one id
        // re-creates the view models for all the others too.
        _availableTraceProducts.Clear();

        _availableTraceProducts.AddRange(
            _allRecentTraceProducts
                .Where( id => _productFilter.IsProductAllowed( id ) )
                .Select( _traceProductViewModelFactory ) );

        // Appended after filtering, so this entry is always last and never filtered out.
        _availableTraceProducts.Add( TraceProductViewModel.NewProductSelection );

        RaiseCollectionReset();
    }

    private void RaiseCollectionReset()
    {
        CollectionChanged?.Invoke( this, new(
            NotifyCollectionChangedAction.Reset ) );
    }
}
