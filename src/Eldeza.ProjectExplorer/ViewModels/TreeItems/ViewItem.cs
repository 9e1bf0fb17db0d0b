using System.ComponentModel;
using System.Windows.Input;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui;
using Eldeza.ProjectExplorer.ViewModels.Commands;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.WPF.Controls;
using Eldeza.Windows.Input;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {

    /// <summary>
    /// Represents a data management view in the project explorer.
    /// </summary>
    public sealed class ViewItem : CategorizedTreeItem, IDoubleClickCommandProvider, IProjectExplorerTreeItem {
        /// <summary>
        /// Tree node for one view of a product; its view data can be null, and then the name is
        /// empty and there is no icon.
        /// </summary>
        private readonly IConcurrentViewIconProvider _viewIconProvider;
        private IViewData? _viewData;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewItem"/> class.
        /// </summary>
        /// <param name="viewData">The metadata of the represented view.</param>
        /// <param name="id">The identity of the view.</param>
        /// <param name="productCategoryName">The category name of the owner product.</param>
        /// <param name="viewIconProvider">Instance providing a icon image for metadata.</param>
        /// <param name="viewItemClickHandler">A handler encapsulating logic which should be perfromed after executing of the <see cref="DoubleClickCommand"/>.</param>
        public ViewItem(
            IViewData? viewData,
            ViewId id,
            CategoryName productCategoryName,
            IConcurrentViewIconProvider viewIconProvider,
            IConcurrentViewItemClickHandler viewItemClickHandler
        ) : base(EvaluateViewName(viewData), productCategoryName, null) {
            Guard.ThrowIf.Argument.IsNull(productCategoryName, nameof(productCategoryName));
            Guard.ThrowIf.Argument.IsNull(viewIconProvider, nameof(viewIconProvider));
            Guard.ThrowIf.Argument.IsNull(viewItemClickHandler, nameof(viewItemClickHandler));
            _viewData = viewData;
            _viewIconProvider = viewIconProvider;
            Id = id;
            DoubleClickCommand = new ViewItemDoubleClickCommand(viewItemClickHandler);
            // Must run after _viewIconProvider and the data are set, because the icon depends on
            // both.
            UpdateViewIcon();
            TreeItemId = id.ToString();
        }

        /// <summary>
        /// Gets the unique identifier of a tree view item.
        /// </summary>
        /// <value>A <see langword="string"/> value representing the tree view item identifier.</value>
        /// <example>
        /// Examples of the valid tree view item ID: <br/>
        /// "4ViewExplorer1ViewExplorerES.Data.Management2:04:Core1:0" <br/> 
        /// "4ViewExplorer1ViewExplorerES.Data.Management2:04:Core1:11DM1" <br/>
        /// "4ViewExplorer1ViewExplorerES.Data.Management2:04:Core1:2FireProofing1:01:3"
        /// </example>
        public override string TreeItemId { get; }

        /// <summary>
        /// Gets the view metadata represented by this item.
        /// </summary>
        /// <value><see cref="IViewData"/> instance representing the metadata.</value>
        public IViewData? ViewData {
            get => _viewData;
            // Name and icon are refreshed before ViewData is raised, so listeners see a consistent
            // item.
            private set {
                _viewData = value;
                UpdateViewName();
                UpdateViewIcon();
                OnPropertyChanged(nameof(ViewData));
            }
        }

        /// <summary>
        /// Gets the unique identifier of the represented view.
        /// </summary>
        /// <value>
        /// The <see cref="ViewId"/> instance containing a unique identity.
        /// </value>
        public ViewId Id { get; }

        internal void UpdateData(IViewData? viewData, CategoryName productCategory) {
            Guard.ThrowIf.Argument.IsNull(productCategory, nameof(productCategory));
            // Data is compared by reference, so a different instance with equal content still
            // refreshes the item.
            if (ReferenceEquals(_viewData, viewData) && Category.Equals(productCategory)) return;
            // The category has to be set first because the icon lookup triggered by ViewData uses
            // it.
            Category = productCategory;
            ViewData = viewData;
        }

        /// <summary>
        /// A view without data gets an empty name.
        /// </summary>
        private static string EvaluateViewName(IViewData? viewData) => viewData?.Path.ViewName ?? string.Empty;

        private void UpdateViewIcon() {
            Icon = _viewData is null ? null : _viewIconProvider.GetIcon(
                _viewData,
                Category
            );
        }

        private void UpdateViewName() {
            var name = EvaluateViewName(_viewData);
            if (!Name.Text.Equals(name, StringComparison.Ordinal)) {
                Name = new FormattedText(name);
            }
        }

        /// <inheritdoc cref="IDoubleClickCommandProvider.DoubleClickCommand"/>
        public ICommand DoubleClickCommand { get; }

        /// <summary>
        /// Views are leaves and cannot be expanded.
        /// </summary>
        protected override bool IsExpandable => false;

        /// <summary>
        /// Returns a value indicating whether the tree view item is a folder.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if the tree view item is folder; otherwise, <see langword="false"/>.
        /// </value>
        /// <remarks>
        /// Tree view items that are folders support drag and drop, but do not have an associated command.
        /// </remarks>
        public override bool IsFolder => false;

    }

    internal sealed class ViewItemsChangedEventArgs : EventArgs {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewItemsChangedEventArgs"/> class.
        /// </summary>
        /// <param name="changedItems">The changed view items.</param>
        public ViewItemsChangedEventArgs(IReadOnlyList<ViewItem> changedItems) {
            Guard.ThrowIf.Argument.IsNull(changedItems, nameof(changedItems));
            ChangedItems = changedItems;
        }

        /// <summary>
        /// Gets the changed view items.
        /// </summary>
        /// <value>The changed view items.</value>
        public IReadOnlyList<ViewItem> ChangedItems { get; }
    }
}
