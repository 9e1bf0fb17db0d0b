using System.Collections.Generic;
using System.Linq;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer.ViewModels
{
    /// <summary>
    /// Moving the selected group or property: the product's property order is written to the model.
    /// </summary>
    internal sealed partial class ConcurrentProductPropertiesViewModel
    {
        /// <summary>
        /// Moves the selected group or property one place up or down and sends the product's new property order, every
        /// property of the groups from the first to the last.
        /// </summary>
        private void Move(bool toUp)
        {
            lock (_syncRoot)
            {
                var propertiesGroups = _propertiesGroups.NotFilteredListView.ToList();

                switch (SelectedItem)
                {
                    case PropertyGroupTreeItem propertiesGroup:
                        MovePropertiesGroup(toUp, propertiesGroups, propertiesGroup);
                        break;

                    case PropertyTreeItem property:
                        MoveProperty(toUp, propertiesGroups, property);
                        break;

                    default:
                        return;
                }

                List<RepositoryObjectFieldId> propertiesOrder = propertiesGroups
                    .SelectMany(propertiesGroup => propertiesGroup.Items)
                    .Select(property => new RepositoryObjectFieldId(property.OwnerFamilyId.DataObjectId, property.PropertyData.PropertyId))
                    .ToList();
                _commandsClient.SendCommand(new SetProductPropertiesOrderCommand(_productId.ModelId, propertiesOrder));
            }
        }
    }
}
