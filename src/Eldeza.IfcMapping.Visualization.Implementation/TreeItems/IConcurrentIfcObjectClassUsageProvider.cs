using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems
{
    /// <summary>
    /// Tells whether an IFC object class is taken by another class translation rule of the same version.
    /// </summary>
    internal interface IConcurrentIfcObjectClassUsageProvider
    {
        bool IsUsedBySibling(IfcMappingProfileClassTranslationRuleTreeItem owner, IfcObjectClass objectClass);
    }
}
