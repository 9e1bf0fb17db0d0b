/*
 * Builds a family filter item under its instance filter. It hands the base item the facade data,
 * the validator, and the id's inner value, or null when no id is given, then keeps the parent.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.TemplateConfigurationTreeView.Items.ErrorProviders;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems
{
    /// <summary>
    /// The family filter item's construction under its instance filter.
    /// </summary>
    internal sealed partial class IfcMappingProfileFamilyFilterTreeItem
    {
        public IfcMappingProfileFamilyFilterTreeItem(IfcMappingFamilyFilterId? id, IFamilyFacadeData facadeData, IfcMappingProfileInstanceFilterTreeItem parent, IConcurrentTemplateConfigurationTreeItemValidator validator)
            : base(facadeData, id?.Id, parent, validator)
        {
            // These null checks run only after the base constructor, because the base call comes
            // first.
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(facadeData, nameof(facadeData));

            _parent = parent;
        }
    }
}
