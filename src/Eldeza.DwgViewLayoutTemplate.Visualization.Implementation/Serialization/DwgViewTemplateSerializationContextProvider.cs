/*
 * Picks the deserialization context that decides where clipboard data lands in the view template
 * tree. When the copied type matches the target's type, or both are family filter bases, the
 * pasted item becomes a sibling of the target under the target's parent. Otherwise it becomes a
 * child of the target. Each context gets facade data read from the concurrent provider on that
 * call, and a target with no matching arm yields null.
 */
using System;
using System.Linq;
using Eldeza.Clipboard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;
using Eldeza.TemplateConfigurationTreeView.Items;
using Prisarix.Common.Guard;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DwgViewTemplateSerializationContextProvider : IDwgViewTemplateSerializationContextProvider, ITreeItemSerializationContextProvider<IDwgViewTemplateTreeItem>
{
    private readonly IConcurrentActualFamilyFacadesDataProvider _actualFamilyFacadesDataProvider;

    public DwgViewTemplateSerializationContextProvider(
        IConcurrentActualFamilyFacadesDataProvider actualFamilyFacadesDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(actualFamilyFacadesDataProvider, nameof(actualFamilyFacadesDataProvider));
        _actualFamilyFacadesDataProvider = actualFamilyFacadesDataProvider;
    }

    /// <summary>
    /// Throws on a null target or copy type. When the types differ, the target itself becomes the
    /// parent: a family filter base takes property filters, an instance filter takes family
    /// filters, and a graphical layout instance or a property filter takes instance filters.
    /// </summary>
    public ISerializationContext? GetSerializationContext(IDwgViewTemplateTreeItem itemToPasteTo, Type copyType)
    {
        Guard.ThrowIf.Argument.IsNull(itemToPasteTo, nameof(itemToPasteTo));
        Guard.ThrowIf.Argument.IsNull(copyType, nameof(copyType));

        // This read happens before the type checks, so the data is fetched even when the result
        // ends up null.
        var actualFamilyFacadesData = _actualFamilyFacadesDataProvider.GetActualFamilyFacadesData();

        // Returns true only when every given type equals or derives from TTreeItem. An empty list
        // would also give true.
        static bool TreeItemsAreAssignableTo<TTreeItem>(params Type[] treeItemTypes) where TTreeItem : ITemplateConfigurationTreeViewItem
        {
            return treeItemTypes.All(type => type.IsAssignableTo(typeof(TTreeItem)));
        }

        // Example: copying a PropertyFilterTreeItem onto another one matches by type, so the new
        // item goes into the target's parent family filter, beside the target. Copying a
        // GraphicalLayoutInstanceTreeItem onto one of the same type also takes this branch, but it
        // matches no arm and returns null.
        return copyType == itemToPasteTo.GetType() || TreeItemsAreAssignableTo<FamilyFilterTreeItemBase>(copyType, itemToPasteTo.GetType()) 
            ? itemToPasteTo switch
            {
                PropertyFilterTreeItem propertyFilter                   => new PropertyFilterDeserializationContext(propertyFilter.GetParentOrThrow<FamilyFilterTreeItemBase>(), actualFamilyFacadesData),
                FamilyFilterTreeItemBase familyFilter                   => new FamilyFilterDeserializationContext(actualFamilyFacadesData, familyFilter.GetParentOrThrow<InstanceFilterTreeItem>()),
                InstanceFilterTreeItem instanceFilter                   => new InstanceFilterDeserializationContext(actualFamilyFacadesData, instanceFilter.GetParentOrThrow<IDwgViewTemplateTreeItem>()),
                _                                                       => null
            }
            : itemToPasteTo switch
            {
                FamilyFilterTreeItemBase familyFilter                   => new PropertyFilterDeserializationContext(familyFilter, actualFamilyFacadesData),
                InstanceFilterTreeItem instanceFilter                   => new FamilyFilterDeserializationContext(actualFamilyFacadesData, instanceFilter),
                GraphicalLayoutInstanceTreeItem graphicalLayoutInstance => new InstanceFilterDeserializationContext(actualFamilyFacadesData, graphicalLayoutInstance),
                PropertyFilterTreeItem propertyFilter                   => new InstanceFilterDeserializationContext(actualFamilyFacadesData, propertyFilter),
                _                                                       => null
            };
    }
}
