/*
 * Three deserialization contexts, one per filter level. Each hands the shared base the family
 * facade data, the parent to paste under, the item type it produces and the facade-data type.
 * After an item is rebuilt, AppendToParent casts it to that item type and adds it to the parent's
 * matching collection: instance filters go to Items, family filters to FamilyFilters and property
 * filters to PropertyFilters.
 */
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.FamiliesExplorer.Interfaces;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters;
internal sealed class InstanceFilterDeserializationContext : ClipboardDeserializationContextBase<IDwgViewTemplateTreeItem>
{
    public InstanceFilterDeserializationContext(IActualFamilyFacadesData actualFamilyFacadesData, IDwgViewTemplateTreeItem parent) : base(actualFamilyFacadesData, parent,typeof(InstanceFilterTreeItem), typeof(IActualFamilyFacadesData)) { }

    public override void AppendToParent(object? obj)
    {
        // An object of any other type throws InvalidCastException here. A null object casts
        // without error and is passed to Add.
        Parent.Items.Add((InstanceFilterTreeItem)obj!);
    }
}

internal sealed class FamilyFilterDeserializationContext : ClipboardDeserializationContextBase<InstanceFilterTreeItem>
{
    public FamilyFilterDeserializationContext(IActualFamilyFacadesData actualFamilyFacadesData, InstanceFilterTreeItem parent) : base(actualFamilyFacadesData, parent, typeof(FamilyFilterTreeItem), typeof(IActualFamilyFacadesData)) { }

    public override void AppendToParent(object? obj)
    {
        Parent.FamilyFilters.Add((FamilyFilterTreeItem)obj!);
    }
}

internal sealed class PropertyFilterDeserializationContext : ClipboardDeserializationContextBase<FamilyFilterTreeItemBase>
{
    public PropertyFilterDeserializationContext(FamilyFilterTreeItemBase parent, IActualFamilyFacadesData actualFamilyFacadesData) : base(actualFamilyFacadesData, parent, typeof(PropertyFilterTreeItem), typeof(IActualFamilyFacadesData)) { }

    public override void AppendToParent(object? obj)
    {
        Parent.PropertyFilters.Add((PropertyFilterTreeItem)obj!);
    }
}
