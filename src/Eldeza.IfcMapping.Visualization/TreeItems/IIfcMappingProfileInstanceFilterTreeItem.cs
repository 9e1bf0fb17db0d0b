namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// An instance filter of a class translation rule (or of a linked object property filter).
/// </summary>
public interface IIfcMappingProfileInstanceFilterTreeItem : IIfcMappingProfileTreeItem;
