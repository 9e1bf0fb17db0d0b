/*
 * Shared base for the IFC mapping profile pasters. It fixes the generic TreeItemPasterBase to the
 * mapping-profile item and copyable-item interfaces and adds IIfcMappingProfileTreeItemPaster.
 * Each subclass picks TTreeItem, the destination type, which must be a reference type implementing
 * IIfcMappingProfileTreeItem. The clipboard and serialization context provider are passed on to
 * the base constructor.
 */
using Eldeza.IfcMapping.Visualization.Implementation.Serialization;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;
using Eldeza.Clipboard;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard
{
    internal abstract class IfcMappingProfileTreeItemPasterBase<TTreeItem> :
        TreeItemPasterBase<IIfcMappingProfileTreeItem, IIfcMappingProfileCopyableTreeItem, TTreeItem>,
        IIfcMappingProfileTreeItemPaster
        where TTreeItem : class, IIfcMappingProfileTreeItem
    {
        protected IfcMappingProfileTreeItemPasterBase(
            IConcurrentCustomClipboard clipboard,
            IIfcMappingProfileSerializationContextProvider serializationContextProvider)
            : base(clipboard, serializationContextProvider)
        {
            Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));
            Guard.ThrowIf.Argument.IsNull(serializationContextProvider, nameof(serializationContextProvider));
        }
    }
}
