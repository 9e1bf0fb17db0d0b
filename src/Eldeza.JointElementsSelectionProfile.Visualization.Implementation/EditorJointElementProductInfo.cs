/*
 * An immutable value holding one available product's joint element type, display name and series,
 * stored by the editor catalog for each product id.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation
{
    internal readonly record struct EditorJointElementProductInfo(
        SelectionProfileJointElementType EquipmentType,
        string ProductName,
        string Series);
}
