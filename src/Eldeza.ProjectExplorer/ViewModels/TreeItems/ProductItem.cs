/*
 * Shows a product as a tree node and picks its icon from construction data, from two category
 * flags taken from a category hierarchy, and from a root-construction flag. The constructor and
 * UpdateCategory derive the category and both flags from the hierarchy. UpdateName,
 * UpdateConstructionData and UpdateHasRootConstruction change state only when the value differs,
 * and they raise change notifications so the view redraws. Views walks the descendants
 * breadth-first and collects ViewItem nodes. A double click runs a command that hands the work to
 * the click handler given at construction.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Input;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.ProjectExplorer.ViewModels.Commands;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.WPF.Controls;
using Eldeza.Windows.Input;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {

    public sealed class ProductItem : CategorizedTreeItem, IDoubleClickCommandProvider, IProjectExplorerTreeItem {

        /// <summary>
        /// This flag and the next are recomputed together from the hierarchy in both the
        /// constructor and UpdateCategory, and only Icon reads them.
        /// </summary>
        private bool _isIfcAggregatingProduct;
        private bool _isDocumentationSet;
        /// <summary>
        /// Stays false until UpdateHasRootConstruction sets it, so a new item shows the Element
        /// icon unless another rule applies first.
        /// </summary>
        private bool _hasRootConstruction;

        #region [ Constructors ]

        public ProductItem(
            string name, ProductId productId,
            IProductItemClickHandler productItemClickHandler,
            CategoryHierarchy hierarchy, IComparer<CategorizedTreeItem> itemsComparer
        ) : base(name, CategoryHierarchies.GetCategoryForProduct(hierarchy), itemsComparer) {
            Guard.ThrowIf.Argument.IsNull(hierarchy, nameof(hierarchy));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(productItemClickHandler, nameof(productItemClickHandler));
            Id = productId;
            DoubleClickCommand = new ProductItemDoubleClickCommand(productItemClickHandler);
            _isIfcAggregatingProduct = hierarchy.HasCategory(BuiltInCategories.IfcModelAggregatingProducts);
            _isDocumentationSet = CategoryHierarchies.IsDocumentationSet(hierarchy);
            TreeItemId = productId.ToString();
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Construction data wins over every flag, and an unknown kind falls back to Element.
        /// Without it, the IFC flag is checked before the documentation-set flag. For example, a
        /// product with no construction data that has both flags shows IfcAggregatingProduct.
        /// </summary>
        public override Bitmap? Icon {
            get {
                var constructionData = ConstructionData;
                if (constructionData is not null) {
                    return constructionData.Kind switch {
                        ConstructionKind.Building => Images.BuildingConstruction,
                        ConstructionKind.Level => Images.LevelConstruction,
                        ConstructionKind.Custom => Images.CustomConstruction,
                        _ => Images.Element,
                    };
                }
                if (_isIfcAggregatingProduct) return Images.IfcAggregatingProduct;
                if (_isDocumentationSet) return Images.DocumentationSet;
                return _hasRootConstruction
                    ? Images.ComponentWithRootConstruction
                    : Images.Element;
            }
        }

        /// <summary>
        /// Gets the identities of the model whose content is represented by this tree view item.
        /// </summary>
        /// <value>
        /// The <see cref="ModelId"/> value whose content is represented by this tree view item.
        /// </value>
        public ModelId ModelId => Id.ModelId;

        /// <summary>
        /// Gets the identity of the product whose metadata is represented by this tree view item.
        /// </summary>
        /// <value>
        /// The <see cref="ProductId"/> value whose content is represented by this tree view item.
        /// </value>
        public ProductId Id { get; }

        /// <summary>
        /// Null means no construction data. Only UpdateConstructionData sets it.
        /// </summary>
        internal ProductConstructionData? ConstructionData { get; private set; }

        public override string TreeItemId { get; }

        public ICommand DoubleClickCommand { get; }

        /// <summary>
        /// Builds a new lazy walk over the current Items each time it is read, so it reflects the
        /// tree at enumeration time.
        /// </summary>
        public IEnumerable<ViewItem> Views => EnumerateViews(Items);

        #endregion

        #region [ Methods ]

        public override bool IsFolder => false;

        /// <summary>
        /// An Icon change is raised here, so a changed category flag shows in the icon at once.
        /// </summary>
        internal void UpdateCategory(CategoryHierarchy hierarchy) {
            Guard.ThrowIf.Argument.IsNull(hierarchy, nameof(hierarchy));
            Category = CategoryHierarchies.GetCategoryForProduct(hierarchy);
            _isIfcAggregatingProduct = hierarchy.HasCategory(BuiltInCategories.IfcModelAggregatingProducts);
            _isDocumentationSet = CategoryHierarchies.IsDocumentationSet(hierarchy);
            OnPropertyChanged(nameof(Icon));
        }

        internal void UpdateName(string name) {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            // The comparison is ordinal, so a name that differs only in letter case still replaces
            // the current one.
            if (!Name.Text.Equals(name, StringComparison.Ordinal)) {
                Name = new FormattedText(name);
            }
        }

        internal void UpdateConstructionData(ProductConstructionData? constructionData) {
            // The static Equals treats two nulls as equal, so clearing data that is already null
            // raises nothing.
            if (Equals(ConstructionData, constructionData)) return;
            // The icon depends only on Kind. Null to Level gives true. Replacing Building data
            // with other Building data notifies ConstructionData but not Icon.
            var iconChanged = ConstructionData?.Kind != constructionData?.Kind;
            ConstructionData = constructionData;
            OnPropertyChanged(nameof(ConstructionData));
            if (iconChanged) OnPropertyChanged(nameof(Icon));
        }
        
        internal void UpdateHasRootConstruction(bool hasRootConstruction) {
            if (_hasRootConstruction == hasRootConstruction) return;
            _hasRootConstruction = hasRootConstruction;
            OnPropertyChanged(nameof(Icon));
        }

        /// <summary>
        /// A ViewItem is returned without its children being queued, so views nested under a view
        /// are never reached. Any other node has its children queued in order.
        /// </summary>
        private static IEnumerable<ViewItem> EnumerateViews(IEnumerable<CategorizedTreeItem> items) {
            var nodes = new Queue<CategorizedTreeItem>(items);
            while (nodes.Count > 0) {
                var node = nodes.Dequeue();
                if (node is ViewItem viewItem) {
                    yield return viewItem;
                    continue;
                }
                foreach (var item in node.Items) {
                    nodes.Enqueue(item);
                }
            }
        }

        #endregion

    }
}
