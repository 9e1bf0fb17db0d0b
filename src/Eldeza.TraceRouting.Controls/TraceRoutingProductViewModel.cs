using System.ComponentModel;
using Prisarix.Common.Guard;

namespace Eldeza.TraceRouting.Controls;

/// <summary>
/// A product in the routing windows' products tree, checked while routing may use it (at first it is).
/// Written from its callers (Eldeza.CadAutomaticTraceRouting.Commands's and Eldeza.CadManualTraceRouting.Commands's group providers); no file of the first commit holds it.
/// </summary>
public sealed class TraceRoutingProductViewModel : INotifyPropertyChanged
{
    private readonly Action _onCheckChanged;
    private bool _isChecked = true;

    /// <param name="onCheckChanged">Called after the user checks or unchecks the product.</param>
    public TraceRoutingProductViewModel(TraceRoutingNamedProduct product, Action onCheckChanged)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(product.IsValid);
        Guard.ThrowIf.Argument.IsNull(onCheckChanged);

        Product = product;
        _onCheckChanged = onCheckChanged;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public TraceRoutingNamedProduct Product { get; }

    public string Name => Product.ProductName;

    public bool IsChecked
    {
        get => _isChecked;
        set
        {
            if (SetChecked(value))
            {
                _onCheckChanged();
            }
        }
    }

    /// <summary>
    /// Checks or unchecks the product without calling back; true when that changed it.
    /// </summary>
    internal bool SetChecked(bool isChecked)
    {
        if (_isChecked == isChecked)
        {
            return false;
        }

        _isChecked = isChecked;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
        return true;
    }
}
