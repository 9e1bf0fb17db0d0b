/*
 * Offers a trace product picker narrowed by pipe profile, width and height, all read from each
 * trace's end connection point. The constructor sorts the traces once. SetProductFilter can shrink
 * that set, and both paths end in Reset, which clears the three selections. Changing the profile
 * rebuilds the width and height choices. Any selection change refilters TraceProducts and drops
 * SelectedProduct when it is no longer listed, and each step raises PropertyChanged for a bound
 * view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.DataCache;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.List;
using NaturalSort.Extension;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels
{
    using ReadOnly = Prisarix.Collections.WriteProtected.ReadOnly.List;

    internal sealed class SelectTraceViewModel : ISelectTraceViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Built once for all instances: every PipeProfileType value followed by a trailing null
        /// entry, which FilterTraceProducts treats as no profile constraint.
        /// </summary>
        private static readonly IReadOnlyList<PipeProfileType?> AllProfiles = GetProfiles();
        private readonly ConstantList<TraceInfo> _allTraceProducts;

        /// <summary>
        /// Filters start from this set; the full sorted list, narrowed by SetProductFilter.
        /// </summary>
        private ConstantList<TraceInfo> _allowedTraceProducts;

        private IReadOnlyList<IDataCacheEntry<IProductData>> _traceProducts;

        private PipeProfileType? _selectedProfile;

        private Length? _selectedWidth;

        private Length? _selectedHeight;

        private IReadOnlyList<Length?> _widths;

        private IReadOnlyList<Length?> _heights;

        private IDataCacheEntry<IProductData> _selectedProduct;

        public SelectTraceViewModel(IEnumerable<TraceInfo> allTraceProducts)
        {
            Guard.ThrowIf.Argument.IsNull(allTraceProducts);

            // Natural, case-insensitive ordering puts a name such as "Tray 2" before "Tray 10";
            // later filtering keeps this order because it only removes entries.
            _allTraceProducts = allTraceProducts
                .OrderBy(entry => entry.ProductData.GetProductName(), new NaturalSortComparer(StringComparison.OrdinalIgnoreCase))
                .ToConstantList();

            // Empty lists rather than null until Reset fills them, so bindings read no null
            // collections.
            _traceProducts = Array.Empty<IDataCacheEntry<IProductData>>();
            _widths = Array.Empty<Length?>();
            _heights = Array.Empty<Length?>();

            _allowedTraceProducts = _allTraceProducts;

            // Reset assigns width and height through their setters, and that is what first fills
            // TraceProducts.
            Reset(null);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IReadOnlyList<IDataCacheEntry<IProductData>> TraceProducts
        {
            get => _traceProducts;
            private set
            {
                _traceProducts = value;
                OnPropertyChanged();
            }
        }

        public IDataCacheEntry<IProductData> SelectedProduct
        {
            get => _selectedProduct;
            set
            {
                _selectedProduct = value;
                OnPropertyChanged();
            }
        }

        public IReadOnlyList<PipeProfileType?> Profiles => AllProfiles;

        public PipeProfileType? SelectedProfile
        {
            get => _selectedProfile;
            set
            {
                _selectedProfile = value;
                // Width and height options depend on the profile, so they are rebuilt first; their
                // setters already refilter, and the next call filters once more with the final
                // profile, width and height.
                FilterWidthsAndHeights();
                SetFilteredTraceProducts();
                OnPropertyChanged();
            }
        }

        public IReadOnlyList<Length?> Widths
        {
            get => _widths;
            private set
            {
                _widths = value;
                OnPropertyChanged();
            }
        }

        public Length? SelectedWidth
        {
            get => _selectedWidth;
            set
            {
                _selectedWidth = value;
                SetFilteredTraceProducts();
                OnPropertyChanged();
            }
        }

        public IReadOnlyList<Length?> Heights
        {
            get => _heights;
            private set
            {
                _heights = value;
                OnPropertyChanged();
            }
        }

        public Length? SelectedHeight
        {
            get => _selectedHeight;
            set
            {
                _selectedHeight = value;
                SetFilteredTraceProducts();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each read returns a new command wrapping Reset, which ignores the command parameter.
        /// </summary>
        public DelegateCommand ResetCommand => new(Reset);

        /// <summary>
        /// Offers only the traces the filter allows, then clears the size filters as Reset does.
        /// </summary>
        public void SetProductFilter(IRoutedProductFilter productFilter)
        {
            Guard.ThrowIf.Argument.IsNull(productFilter);

            // Each call starts again from the full list, so a new filter replaces the previous one
            // instead of narrowing it further.
            _allowedTraceProducts = _allTraceProducts.AsEnumerable()
                .Where(traceInfo => productFilter.IsProductAllowed(new ProductId(traceInfo.ProductData.Id)))
                .ToConstantList();

            Reset(null);
        }

        private static IReadOnlyList<PipeProfileType?> GetProfiles()
        {
            var profiles = Enum.GetValues<PipeProfileType>();

            var result = new List<PipeProfileType?>(profiles.Length + 1);
            foreach (var profile in profiles)
            {
                result.Add(profile);
            }

            result.Add(null);

            return result;
        }

        /// <summary>
        /// Writes the fields directly and skips the setters' refiltering; FilterWidthsAndHeights
        /// then sends width and height back through their setters, which refilter and notify, and
        /// the profile notification is raised here by hand.
        /// </summary>
        private void Reset(object obj)
        {
            _selectedProfile = null;
            _selectedHeight = null;
            _selectedWidth = null;

            FilterWidthsAndHeights();

            OnPropertyChanged(nameof(SelectedProfile));
        }

        private void SetFilteredTraceProducts()
        {
            TraceProducts = FilterTraceProducts();
            // A product missing from the new list is deselected, e.g. choosing another height
            // clears a product whose end point has a different height.
            SelectedProduct = TraceProducts.Contains(SelectedProduct)
                ? SelectedProduct
                : null;
        }

        private IReadOnlyList<IDataCacheEntry<IProductData>> FilterTraceProducts()
        {
            var result = new List<IDataCacheEntry<IProductData>>();

            // Each criterion left null is skipped, so with nothing selected every allowed trace is
            // returned, and an empty allowed set yields an empty list.
            foreach (var traceInfo in _allowedTraceProducts)
            {
                var connectionPoint = traceInfo.TraceProductDescription.Geometry.EndConnectionPoint;

                if (SelectedProfile.HasValue && !connectionPoint.Profile.Equals(SelectedProfile))
                {
                    continue;
                }

                // Sizes match within Length.Epsilon, not exactly, so tiny numeric differences
                // still count as equal.
                if (!(SelectedHeight is null) && !connectionPoint.Height.Equals(SelectedHeight.Value, Length.Epsilon))
                {
                    continue;
                }

                if (!(SelectedWidth is null) && !connectionPoint.Width.Equals(SelectedWidth.Value, Length.Epsilon))
                {
                    continue;
                }

                result.Add(traceInfo.ProductData);
            }

            return result;
        }

        /// <summary>
        /// FilterByLength returns a selection and an option list from the allowed traces and
        /// current profile; assigning both through the public setters refilters TraceProducts and
        /// notifies. The lambda yields null when its input has no value.
        /// </summary>
        private void FilterWidthsAndHeights()
        {
            (SelectedWidth, Widths) = LengthFiltrator.FilterByLength(
                _selectedWidth,
                _selectedProfile,
                _allowedTraceProducts,
                p => p.HasValue ? p.Value.Width : null);

            (SelectedHeight, Heights) = LengthFiltrator.FilterByLength(
                _selectedHeight,
                _selectedProfile,
                _allowedTraceProducts,
                p => p.HasValue ? p.Value.Height : null);
        }

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters pass no argument.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
