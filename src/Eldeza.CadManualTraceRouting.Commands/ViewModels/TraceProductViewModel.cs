/*
 * Wraps a trace product for display in a list, plus one shared entry with no product that stands
 * for choosing a new product. Two view models are equal when they hold equal products, whatever
 * removal callback they carry. The converter labels each item with its product name, or with the
 * Strings.AddConstructive text for the empty entry. The remove command hands the item back to the
 * callback supplied at construction.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;
using Eldeza.CadManualTraceRouting.Commands.Resources;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input;
using ProductId = Eldeza.ModelsRepository.DataProvider.ProductId;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels
{
    public sealed class TraceProductViewModel : IEquatable<TraceProductViewModel>
    {
        /// <summary>
        /// Shared instance whose TraceProduct and ProductId are null; its callback does nothing.
        /// </summary>
        public static readonly TraceProductViewModel NewProductSelection = new();

        private readonly Action<TraceProductViewModel> _removeRecentTraceProductAction;

        public TraceProductViewModel(
            IDataCacheEntry<IProductData> traceProduct,
            Action<TraceProductViewModel> removeRecentTraceProductAction)
        {
            Guard.ThrowIf.Argument.IsNull(traceProduct);
            Guard.ThrowIf.Argument.IsNull(removeRecentTraceProductAction);

            TraceProduct = traceProduct;
            ProductId = new ProductId(TraceProduct.Id);
            _removeRecentTraceProductAction = removeRecentTraceProductAction;
        }

        private TraceProductViewModel()
        {
            TraceProduct = null;
            _removeRecentTraceProductAction = _ => { };
        }

        public IDataCacheEntry<IProductData> TraceProduct { get; }

        public ProductId? ProductId { get; }

        /// <summary>
        /// A new command per read; CanBeRemoved blocks execution for the empty entry.
        /// </summary>
        public ICommand RemoveTraceProductCommand => new RelayCommand(
            _ => CanBeRemoved(),
            _ => _removeRecentTraceProductAction.Invoke(this));

        public bool Equals(TraceProductViewModel other)
        {
            return other switch
            {
                null => false,
                _ when ReferenceEquals(this, other) => true,
                _ => Equals(TraceProduct, other.TraceProduct)
            };
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || obj is TraceProductViewModel other && Equals(other);
        }

        public override int GetHashCode()
        {
            // Returns 0 for the empty entry, matching Equals, which treats two null products as
            // equal.
            return TraceProduct is null ? 0 : TraceProduct.GetHashCode();
        }

        private bool CanBeRemoved()
        {
            return !(TraceProduct is null);
        }
    }

    public sealed class TraceProductViewModelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a view model, including null, converts to null.
            if (!(value is TraceProductViewModel viewModel))
            {
                return null;
            }

            return viewModel.TraceProduct?.GetProductName() ?? Strings.AddConstructive;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion runs one way only.
            throw new NotSupportedException();
        }
    }
}
