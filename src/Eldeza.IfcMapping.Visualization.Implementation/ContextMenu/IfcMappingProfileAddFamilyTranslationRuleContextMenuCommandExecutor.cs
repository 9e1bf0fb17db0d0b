/*
 * Adds a family translation rule under an instance translation rule item of the IFC-mapping
 * profile tree. The base class first rejects any clicked item that is not an
 * IfcMappingProfileInstanceTranslationRuleTreeItem, and this class then leaves availability to the
 * tree controller. Running the command asks the family selector for a family and passes that
 * choice to the controller along with the item.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ContextMenu;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using System.Windows;

namespace Eldeza.IfcMapping.Visualization.Implementation.ContextMenu
{
    /// <summary>
    /// Binds this executor to its descriptor and to the project lifetime tag.
    /// </summary>
    [ContextMenuCommand(typeof(IfcMappingProfileAddFamilyTranslationRuleContextMenuCommandDescriptor),
        typeof(IProjectLifetimeTag))]
    internal sealed class IfcMappingProfileAddFamilyTranslationRuleContextMenuCommandExecutor
        : IfcMappingProfileContextMenuCommandExecutor<IfcMappingProfileInstanceTranslationRuleTreeItem>
    {
        private readonly IIfcMappingProfileTreeController _treeController;

        private readonly IFamilyFacadeSelector _familyFacadeSelector;

        public IfcMappingProfileAddFamilyTranslationRuleContextMenuCommandExecutor(
            IIfcMappingProfileTreeController treeController, IFamilyFacadeSelector familyFacadeSelector)
        {
            // Both arguments are checked before either field is assigned, so a null makes
            // construction fail with nothing stored.
            Guard.ThrowIf.Argument.IsNull(familyFacadeSelector, nameof(familyFacadeSelector));
            Guard.ThrowIf.Argument.IsNull(treeController, nameof(treeController));
            _treeController = treeController;
            _familyFacadeSelector = familyFacadeSelector;
        }

        protected override bool CanExecuteInner(IfcMappingProfileInstanceTranslationRuleTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // The item type was already narrowed by the base CanExecute, so only the controller
            // decides here.
            return _treeController.CanAddFamilyTranslationRuleTo(item);
        }

        protected override void ExecuteInner(IfcMappingProfileInstanceTranslationRuleTreeItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            // When TrySelect returns false nothing is added; the controller is called only with a
            // family the selector returned.
            if (_familyFacadeSelector.TrySelect(out IFamilyFacadeData familyFacade))
                _treeController.AddFamilyTranslationRuleTo(item, familyFacade);
        }
    }
}
