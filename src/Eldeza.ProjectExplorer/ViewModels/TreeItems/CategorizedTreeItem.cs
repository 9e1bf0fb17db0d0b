/*
 * Serves as the base for tree entries that carry a category besides their name. Subclasses state
 * whether they are folders, and an icon property raises change notification only on a real change.
 * The constructor and the category setter both reject null.
 */
using System.Drawing;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Common;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems
{
    public abstract class CategorizedTreeItem : FilteringSortedTreeListBoxItem<CategorizedTreeItem>
    {
        private CategoryName _category;

        protected CategorizedTreeItem(
            string name,
            CategoryName categoryName,
            System.Collections.Generic.IComparer<CategorizedTreeItem>? itemsComparer = null)
            : base(name, null, itemsComparer)
        {
            // These guards run only after the base constructor has already received the name.
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(categoryName, nameof(categoryName));
            _category = categoryName;
        }

        /// <summary>
        /// By default the id is the displayed name text. The insert operation passes a parent's id
        /// to new folder items, so an override changes what those folders receive.
        /// </summary>
        public virtual string TreeItemId => base.Name.Text;

        public CategoryName Category
        {
            get => _category;
            protected set
            {
                // Null is rejected here as in the constructor, so Category is never null.
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                _category = value;
            }
        }

        public abstract bool IsFolder { get; }

        /// <summary>
        /// Every item starts with the shared Images.Element bitmap until a subclass or caller
        /// replaces it.
        /// </summary>
        private Bitmap _icon = Images.Element;

        public override Bitmap Icon
        {
            get => _icon;
            set
            {
                // Assigning a value equal to the current one raises no PropertyChanged, which
                // avoids redundant UI refreshes.
                if (Equals(_icon, value))
                {
                    return;
                }

                _icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }
    }
}
