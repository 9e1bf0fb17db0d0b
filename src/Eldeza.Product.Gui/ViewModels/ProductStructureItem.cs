/*
 * Tree node view model for a product structure. Each node wraps a typed element id (product,
 * product instance, family, view, or one of two folder kinds) and keeps its children in a sorted,
 * filterable list ordered by the comparer it is given. The public and internal constructors turn
 * the typed id into a ProductStructureElementId and all chain into one private constructor, while
 * factory methods build the two folder nodes under a product. The icon depends on the id kind and
 * the aggregating flag, and it is refreshed whenever that flag changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;

#nullable enable

namespace Eldeza.Product.Gui.ViewModels
{
    public sealed class ProductStructureItem : FilteringTreeViewItemNode<ProductStructureItem>, IVisibilityProvider
    {
        /// <summary>
        /// Child storage exposed to the base through FilteredListStorage; it is created with no
        /// filter predicate and with the caller's comparer, so children stay in that comparer's
        /// order.
        /// </summary>
        private readonly ObservableFilteredSortedListStorage<ProductStructureItem> _innerContent;
        private bool _isInstanceOfIfcModelAggregatingProduct;

        /// <summary>
        /// Product nodes start expanded, while instance, family and view nodes start collapsed.
        /// </summary>
        public ProductStructureItem(string name, ProductId id, IComparer<ProductStructureItem> comparer)
            : this(name, new ProductStructureElementId(id), comparer, false)
        {
            Guard.ThrowIf.Argument.IsNull(comparer);
            Guard.ThrowIf.Argument.IsNull(name);
            IsExpanded = true;
        }

        public ProductStructureItem(string name, ProductInstanceId id, bool isInstanceOfIfcModelAggregatingProduct, IComparer<ProductStructureItem> comparer)
            : this(name, new ProductStructureElementId(id), comparer, isInstanceOfIfcModelAggregatingProduct)
        {
            Guard.ThrowIf.Argument.IsNull(comparer);
            Guard.ThrowIf.Argument.IsNull(name);
            IsExpanded = false;
        }

        public ProductStructureItem(string name, FamilyId id, IComparer<ProductStructureItem> comparer)
            : this(name, new ProductStructureElementId(id), comparer, false)
        {
            Guard.ThrowIf.Argument.IsNull(comparer);
            Guard.ThrowIf.Argument.IsNull(name);
            IsExpanded = false;
        }

        internal ProductStructureItem(string name, ViewId id, IComparer<ProductStructureItem> comparer)
            : this(name, new ProductStructureElementId(id), comparer, false)
        {
            Guard.ThrowIf.Argument.IsNull(comparer);
            Guard.ThrowIf.Argument.IsNull(name);
            IsExpanded = false;
        }

        /// <summary>
        /// Id and the flag are assigned before UpdateIcon because UpdateIcon reads both of them.
        /// </summary>
        private ProductStructureItem(string name, ProductStructureElementId id, IComparer<ProductStructureItem> comparer, bool isInstanceOfIfcModelAggregatingProduct = false)
            : base(name)
        {
            Id = id;
            _isInstanceOfIfcModelAggregatingProduct = isInstanceOfIfcModelAggregatingProduct;
            UpdateIcon();
            _innerContent = new ObservableFilteredSortedListStorage<ProductStructureItem>((Predicate<ProductStructureItem>?) null, 4, comparer);
        }

        /// <summary>
        /// Folder nodes get localized captions and start expanded, and their ids are derived from
        /// the owning product's id.
        /// </summary>
        internal static ProductStructureItem CreateViewFolder(ProductId productId, IComparer<ProductStructureItem> comparer)
        {
            Guard.ThrowIf.Argument.IsNull(comparer);
            return new ProductStructureItem(Resources.Strings.Views, ProductStructureElementId.ViewFolder(productId), comparer, false)
            {
                IsExpanded = true
            };
        }

        internal static ProductStructureItem CreateProductInstanceFolder(ProductId productId, IComparer<ProductStructureItem> comparer)
        {
            Guard.ThrowIf.Argument.IsNull(comparer);
            return new ProductStructureItem(Resources.Strings.ComponentInstances, ProductStructureElementId.ProductInstanceFolder(productId), comparer, false)
            {
                IsExpanded = true
            };
        }

        public bool IsVisible { get; set; } = true;

        public bool IsInstanceOfIfcModelAggregatingProduct
        {
            get => _isInstanceOfIfcModelAggregatingProduct;
            set
            {
                // Assigning the current value does nothing, so no change notification or icon
                // refresh happens.
                if (_isInstanceOfIfcModelAggregatingProduct == value)
                {
                    return;
                }

                _isInstanceOfIfcModelAggregatingProduct = value;
                OnPropertyChanged(nameof(IsInstanceOfIfcModelAggregatingProduct));
                // The icon is recomputed after the notification, so it matches the new flag value.
                UpdateIcon();
            }
        }

        public ProductStructureElementId Id { get; }

        protected override IObservableFilteredListStorage<ProductStructureItem> FilteredListStorage => _innerContent;

        private void UpdateIcon()
        {
            // Only product instance nodes have their icon chosen here; every other node keeps its
            // existing icon.
            if (!Id.IsProductInstanceId())
            {
                return;
            }

            // Instances of an aggregating product show the rhombus wireframe image, and other
            // instances show the element image.
            Icon = IsInstanceOfIfcModelAggregatingProduct
                ? Resources.Images.RhombusWireframe
                : Resources.Images.Element;
        }

        /// <summary>
        /// Calls to this method are compiled only when DEBUG or RELEASEFORDEVELOPERS is defined; it
        /// sets the tooltip to the raw id text.
        /// </summary>
        [Conditional("DEBUG")]
        [Conditional("RELEASEFORDEVELOPERS")]
        private void ChangeToDebug(ProductStructureElementId id)
        {
            Tooltip = id.ToString();
        }
    }
}
