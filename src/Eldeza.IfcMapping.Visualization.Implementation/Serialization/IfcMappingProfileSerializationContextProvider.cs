/*
 * Builds the deserialization context used when pasting into an IFC mapping profile tree, pairing
 * the current family facade data with the tree item that is to receive the pasted content.
 */
using System;
using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;
using Prisarix.Common.Guard;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfileSerializationContextProvider : IIfcMappingProfileSerializationContextProvider, ITreeItemSerializationContextProvider<IIfcMappingProfileTreeItem>
{
    private readonly IConcurrentActualFamilyFacadesDataProvider _actualFamilyFacadesDataProvider;

    public IfcMappingProfileSerializationContextProvider(IConcurrentActualFamilyFacadesDataProvider actualFamilyFacadesDataProvider)
    {
        ThrowIf.Argument.IsNull(actualFamilyFacadesDataProvider);
        _actualFamilyFacadesDataProvider = actualFamilyFacadesDataProvider;
    }

    public ISerializationContext GetSerializationContext(IIfcMappingProfileTreeItem itemToPasteTo, Type copyType)
    {
        ThrowIf.Argument.IsNull(itemToPasteTo);
        ThrowIf.Argument.IsNull(copyType);
        IIfcMappingProfileTreeItem parent = itemToPasteTo;

        // When the copied type equals the target's exact runtime type, the target's parent is used
        // instead, provided it exists and is an IFC mapping profile item. For example, pasting an
        // item onto one of the same class resolves against that item's parent. The cast only runs
        // when the types match.
        if (copyType == itemToPasteTo.GetType() && ((ITemplateConfigurationTreeViewItem)itemToPasteTo).TryGetParent(out var parentItem)
            && parentItem as IIfcMappingProfileTreeItem is { } parentAsIfcMappingProfileTreeItem)
        {
            parent = parentAsIfcMappingProfileTreeItem;
        }

        // Facade data is requested anew on each call rather than cached.
        return new IfcMappingProfileDeserializationContext(_actualFamilyFacadesDataProvider.GetActualFamilyFacadesData(), parent);
    }
}
