using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation
{
    /// <summary>
    /// Reads the IFC mapping profile's data back from the editor's tree.
    /// </summary>
    internal interface IIfcMappingProfileFromTreeExtractor
    {
        /// <summary>
        /// Gives the mapping data the tree under the root describes.
        /// </summary>
        IfcMappingData ExtractProfile(IfcMappingProfileRootTreeItem treeRoot);
    }
}
