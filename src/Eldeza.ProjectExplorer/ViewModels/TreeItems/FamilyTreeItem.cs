/*
 * Shows one family as a tree node whose children are its properties, read from a data cache entry.
 * The constructor calls Invalidate at once. When the cache yields data, Invalidate clears the
 * children, adds one PropertyDescriptionTreeItem for each property that is not Hidden, and
 * refreshes the displayed name. The enabled flag runs down the tree: setting it pushes the value
 * to every current child, and each new child copies it when it is created.
 */
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {

    public sealed class FamilyTreeItem : FilteringSortedTreeListBoxItem<PropertyDescriptionTreeItem> {

        #region [ Fields ]

        private bool _isEnabled;

        #endregion

        #region [ Constructor ]

        public FamilyTreeItem(IDataCacheEntry<IFamilyFacadeData> familyDataCache)
            : base(familyDataCache.GetNameOrEmpty()) {
            Guard.ThrowIf.Argument.IsNull(familyDataCache, nameof(familyDataCache));
            _isEnabled = true;
            FamilyDataCache = familyDataCache;
            Invalidate();
        }

        #endregion

        #region [ Properties ]

        public override bool IsEnabled {
            get => _isEnabled;
            set {
                if (_isEnabled == value) return;
                // Children are updated before the field changes, so the notification below fires
                // only after every child already matches.
                foreach (var propertyEntry in Children) propertyEntry.IsEnabled = value;

                _isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public IDataCacheEntry<IFamilyFacadeData> FamilyDataCache { get; }

        #endregion

        #region [ Methods ]

        public void Invalidate() {
            // When the cache has no data, the current children and name are kept unchanged.
            if (FamilyDataCache.TryGetData(out var facadeData)) {
                Clear();
                AddPropertyDescriptionRange(facadeData.Properties);
                Name = new FormattedText(facadeData.Name);
            }
        }

        #region [ Private methods ]

        private void AddPropertyDescriptionItem(IPropertyData propertyData) {
            // Hidden properties get no node, so the child count can be lower than the number of
            // properties.
            if (propertyData.EditMode == PropertyEditMode.Hidden) return;
            var descriptionTreeItem = new PropertyDescriptionTreeItem(this, propertyData) {
                IsEnabled = IsEnabled
            };
            AddItem(descriptionTreeItem);
        }

        private void AddPropertyDescriptionRange(ConstantList<IPropertyData> propertyDatas) {
            foreach (var propertyData in propertyDatas) AddPropertyDescriptionItem(propertyData);
        }

        #endregion

        #endregion

    }
}
