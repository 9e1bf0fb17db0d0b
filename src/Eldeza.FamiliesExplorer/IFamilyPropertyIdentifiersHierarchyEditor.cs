using System.Windows;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.FamiliesExplorer
{
    /// <summary>
    /// Lets the user edit a chain of properties through related families, starting from the given chain.
    /// </summary>
    public interface IFamilyPropertyIdentifiersHierarchyEditor
    {
        bool TryAskUserToEditHierarchy(ConstantList<FamilyFieldIdInHierarchy> initialHierarchy,
                                       out ConstantList<PropertyInHierarchyData> result,
                                       Window parent);

        /// <summary>
        /// The same, starting from a single property.
        /// </summary>
        bool TryAskUserToEditHierarchy(FamilyFieldIdInHierarchy initialHierarchy,
                                       out ConstantList<PropertyInHierarchyData> result,
                                       Window parent);
    }
}
