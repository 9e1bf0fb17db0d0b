using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation
{
    /// <summary>
    /// Builds the IFC mapping profile editor's tree from the profile's mapping data.
    /// </summary>
    internal interface IIfcMappingProfileTreeBuilder
    {
        /// <summary>
        /// Builds the tree of the mapping data: a version item per schema version, its rules and filters below.
        /// </summary>
        IfcMappingProfileRootTreeItem BuildTree(IfcMappingData mappingData);
    }
}
