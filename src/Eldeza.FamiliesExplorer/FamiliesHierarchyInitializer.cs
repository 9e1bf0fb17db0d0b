using Prisarix.Guard;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.FamiliesExplorer.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.FamiliesExplorer
{
    /// <summary>
    /// A class that encapsulates operation to create a hierarchy of both kinds of families (SYSTEM and USER) in according to
    /// ones categories.
    /// </summary>
    public static class FamiliesHierarchyInitializer
    {
        /// <summary>
        /// Order of this list sets the order of the category keys in the result.
        /// </summary>
        private static readonly ConstantList<FamilyCategory>
            AvailableCategories = ConstantList.Create(BuildInFamiliesCategories.System,
                                                      BuildInFamiliesCategories.Program,
                                                      BuildInFamiliesCategories.User);

        /// <summary>
        /// Constructs a categorization of families
        /// </summary>
        /// <param name="families">Initial collection of model families</param>
        /// <param name="familyTreeItemProvider">A family wrapper supplier</param>
        /// <returns>A collection of categorized model families</returns>
        public static ConstantDictionary<FamilyCategory, FamilyCategoryTreeItem>
            CategorizeFamilies(IEnumerable<IFamilyFacadeData>    families,
                               Func<IFamilyFacadeData, FamilyTreeItem> familyTreeItemProvider)
        {
            ThrowIf.Argument.IsNull(familyTreeItemProvider);
            ThrowIf.Argument.IsNull(families);

            // Every available category is present in the result, even with no families, each as an
            // empty tree item.
            var familiesMap = AvailableCategories.ToConstantDictionary(keySelector: category => category,
                                                                       valueSelector : category => new FamilyCategoryTreeItem(category.Name));
            // Tracks program and user nodes by facade id so a later family with the same id can
            // merge with the earlier one.
            Dictionary<FamilyFacadeId, FamilyTreeItem> programFamily = new Dictionary<FamilyFacadeId, FamilyTreeItem>();
            Dictionary<FamilyFacadeId, FamilyTreeItem> userFamilies = new Dictionary<FamilyFacadeId, FamilyTreeItem>();

            // Input order matters: a program family seen after a matching user family moves
            // that node into Program, but a user family seen after the program family
            // replaces the Program node instead.
            foreach (var family in families)
            {
                var node = familyTreeItemProvider(family);
                AddFamilyWithPossibleCategoryReplacement(familiesMap, programFamily, userFamilies, family, node);
            }

            return familiesMap;
        }

        /// <summary>
        /// Adds family into appropriately category including a possible replacement operation
        /// </summary>
        /// <remarks>
        /// Program families (e.g from a library, etc.) and user defined ones can have the same names that leads to
        /// both families becomes program (top categorized) family shrinking the user one.
        /// </remarks>
        /// <param name="familiesMap">A map of activating family categories</param>
        /// <param name="programFamilies">Program family categorized families</param>
        /// <param name="userFamilies">User family categorized families</param>
        /// <param name="family">A new family to add</param>
        /// <param name="node">A node built upon a provided family</param>

        private static void AddFamilyWithPossibleCategoryReplacement(
            ConstantDictionary                <FamilyCategory, FamilyCategoryTreeItem> familiesMap,
            Dictionary<FamilyFacadeId, FamilyTreeItem> programFamilies,
            Dictionary<FamilyFacadeId, FamilyTreeItem> userFamilies,
            IFamilyFacadeData                          family, FamilyTreeItem node)
        {
            switch (family.Type)
            {
                case FamilyType.System:
                    familiesMap[BuildInFamiliesCategories.System].AddItem(node);
                    break;
                case FamilyType.Program:
                    // A user node already added for this id is moved into Program, and the earlier
                    // node is kept in place of the new one.
                    if (userFamilies.Remove(family.FacadeId, out FamilyTreeItem? oldUserFamilyNode))
                    {
                        familiesMap[BuildInFamiliesCategories.User].Remove(oldUserFamilyNode);
                        node = oldUserFamilyNode;
                    }

                    // Add throws on a second program family with the same facade id.
                    programFamilies.Add(family.FacadeId, node);
                    familiesMap[BuildInFamiliesCategories.Program].AddItem(node);
                    break;
                case FamilyType.User:
                case FamilyType.IFC:
                case FamilyType.ParametricGraphic:
                    // A matching program family already sits in Program, so this family's node takes
                    // its place there and is not listed under User.
                    if (programFamilies.TryGetValue(family.FacadeId, out FamilyTreeItem? oldProgramFamilyNode))
                    {
                        familiesMap[BuildInFamiliesCategories.Program].Remove(oldProgramFamilyNode);
                        familiesMap[BuildInFamiliesCategories.Program].AddItem(node);
                        break;
                    }

                    // Add throws on a second user family with the same id and no matching
                    // program family.
                    userFamilies.Add(family.FacadeId, node);
                    familiesMap[BuildInFamiliesCategories.User].AddItem(node);
                    break;
                default:
	                // Any other family type is rejected rather than silently left out of the tree.
	                throw new ArgumentOutOfRangeException(nameof(family.Type), family.Type , default );
            }
        }
    }
}
