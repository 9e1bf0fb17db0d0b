/*
 * Gives the categorized comparer a fixed order for repository children, with Components, Template,
 * DocumentationSets and TrashCan ranked 1 to 4.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems {
    internal sealed class RepositoryItemComparer : CategorizedTreeItemComparer {
        private static readonly ConstantDictionary<CategoryName, int> Order = ConstantDictionary.Create(
            (BuiltInCategories.Components, 1),
            (BuiltInCategories.Template, 2),
            (BuiltInCategories.DocumentationSets, 3),
            (BuiltInCategories.TrashCan, 4)
        );

        protected override ConstantDictionary<CategoryName, int> CategoryOrder => Order;

    }
}
