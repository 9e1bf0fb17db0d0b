using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// What of a family's property the user sees (Eldeza.FamiliesExplorer's orderer and Eldeza.IfcMapping.Visualization.Implementation's filters ask it).
    /// </summary>
    public static class PropertyDataVisibilityExtensions
    {
        /// <summary>
        /// Tells whether the property is shown (its edit mode is not hidden) or refers to another object.
        /// </summary>
        public static bool IsVisibleOrReference(this IPropertyData propertyData)
        {
            ThrowIf.Argument.IsNull(propertyData, nameof(propertyData));

            return !propertyData.EditMode.IsHidden() || propertyData.ReferencedObjectType is not null;
        }
    }
}
