using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems
{
    /// <summary>
    /// The instance filter item's construction: under a class translation rule, or under a linked
    /// object property filter (the factory's two callers).
    /// </summary>
    internal sealed partial class IfcMappingProfileInstanceFilterTreeItem
    {
        public IfcMappingProfileInstanceFilterTreeItem(IfcMappingInstanceFilterId? id, string name, IIfcMappingProfileTreeItem parent)
            : base(name, id?.Id, parent)
        {
            Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            _parent = parent;
        }
    }
}
