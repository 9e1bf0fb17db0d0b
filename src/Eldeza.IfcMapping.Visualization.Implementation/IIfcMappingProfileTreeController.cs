/*
 * Pairs the edits of the mapping profile tree with queries of whether they apply to the given
 * item. Edits take the general tree item type, while moving up or down takes only movable items.
 */
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.IfcMapping.Visualization.Implementation
{
    /// <summary>
    /// The IFC mapping profile tree's edits (adding, removing and moving items), each done through
    /// the edit history so that it is undone.
    /// </summary>
    internal interface IIfcMappingProfileTreeController
    {
        bool CanAddClassTranslationRuleTo(IIfcMappingProfileTreeItem item);

        void AddClassTranslationRuleTo(IIfcMappingProfileTreeItem item);

        /// <summary>
        /// Removal is queried and done per kind of item: class rule, instance filter, family filter
        /// and family rule each have their own pair.
        /// </summary>
        bool CanRemoveClassTranslationRule(IIfcMappingProfileTreeItem item);

        void RemoveClassTranslationRule(IIfcMappingProfileTreeItem item);

        bool CanAddInstanceFilterTo(IIfcMappingProfileTreeItem item);

        bool CanReplaceInstanceFilterIn(IIfcMappingProfileTreeItem item);

        void AddInstanceFilterTo(IIfcMappingProfileTreeItem item);

        bool CanAddFamilyFilterTo(IIfcMappingProfileTreeItem item);

        /// <summary>
        /// The family to filter by comes from the caller; the matching query checks only the item.
        /// </summary>
        void AddFamilyFilterTo(IIfcMappingProfileTreeItem item, IFamilyFacadeData familyFacadeData);

        bool CanRemoveInstanceFilter(IIfcMappingProfileTreeItem item);

        void RemoveInstanceFilter(IIfcMappingProfileTreeItem item);

        bool CanRemoveFamilyFilter(IIfcMappingProfileTreeItem item);

        void RemoveFamilyFilter(IIfcMappingProfileTreeItem item);

        bool CanAddFamilyTranslationRuleTo(IIfcMappingProfileTreeItem item);

        /// <summary>
        /// As with family filters, the caller picks the family facade data the new rule is for.
        /// </summary>
        void AddFamilyTranslationRuleTo(IIfcMappingProfileTreeItem item, IFamilyFacadeData familyFacadeData);

        bool CanRemoveFamilyTranslationRule(IIfcMappingProfileTreeItem item);

        void RemoveFamilyTranslationRule(IIfcMappingProfileTreeItem item);

        bool CanMoveUp(IIfcMappingProfileMovableTreeItem item);

        void MoveUp(IIfcMappingProfileMovableTreeItem item);

        bool CanMoveDown(IIfcMappingProfileMovableTreeItem item);

        void MoveDown(IIfcMappingProfileMovableTreeItem item);
    }
}
