/*
 * Compares PropertyTreeItem instances by their property data together with the owning family id,
 * so the same property under two families counts as two distinct items. Callers share the single
 * instance exposed through Instance, because the constructor is private.
 */
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {
    public sealed class PropertyTreeItemEqualityComparer : IEqualityComparer<PropertyTreeItem> {
        public static PropertyTreeItemEqualityComparer Instance { get; } = new PropertyTreeItemEqualityComparer();

        private PropertyTreeItemEqualityComparer() { }

        public bool Equals(PropertyTreeItem left, PropertyTreeItem right) {
            if (ReferenceEquals(left, right)) return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null)) return false;
            if (left.GetType() != right.GetType()) return false;
            if (left.PropertyData.Equals(right.PropertyData)) return left.OwnerFamilyId.Equals(right.OwnerFamilyId);
            return false;
        }

        public int GetHashCode(PropertyTreeItem propertyTreeItem) {
            Guard.ThrowIf.Argument.IsNull(propertyTreeItem, nameof(propertyTreeItem));
            // It hashes the same two values that Equals compares, so items that are equal always
            // get the same hash code.
            return HashCode.Combine(
                propertyTreeItem.PropertyData,
                propertyTreeItem.OwnerFamilyId
            );
        }
    }
}
