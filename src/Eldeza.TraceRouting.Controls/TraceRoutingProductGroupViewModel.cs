using System.ComponentModel;
using Prisarix.Common.Guard;

namespace Eldeza.TraceRouting.Controls;

/// <summary>
/// A named group of the products tree; checking it checks all its products. Written from its callers
/// (Eldeza.CadAutomaticTraceRouting.Commands's and Eldeza.CadManualTraceRouting.Commands's group providers); no file of the first commit holds it.
/// </summary>
public sealed class TraceRoutingProductGroupViewModel : INotifyPropertyChanged
{
    private readonly Action _onProductCheckChanged;

    /// <param name="onProductCheckChanged">Called after the user checks or unchecks the group or one of its
    /// products.</param>
    public TraceRoutingProductGroupViewModel(string name, IReadOnlyList<TraceRoutingProductViewModel> products, Action onProductCheckChanged)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(products);
        Guard.ThrowIf.Argument.IsNull(onProductCheckChanged);

        Name = name;
        Products = products;
        _onProductCheckChanged = onProductCheckChanged;
        foreach (var product in products)
        {
            product.PropertyChanged += (_, _) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public string Name { get; }

    public IReadOnlyList<TraceRoutingProductViewModel> Products { get; }

    /// <summary>
    /// True when all products are checked, false when none is, null otherwise.
    /// </summary>
    public bool? IsChecked
    {
        get
        {
            if (Products.All(product => product.IsChecked))
            {
                return true;
            }

            return Products.Any(product => product.IsChecked) ? null : false;
        }
        set
        {
            // The mixed state is only shown, never set: setting it checks the group.
            bool isChecked = value ?? true;
            bool anyChanged = false;
            foreach (var product in Products)
            {
                anyChanged |= product.SetChecked(isChecked);
            }

            if (anyChanged)
            {
                _onProductCheckChanged();
            }
        }
    }
}
