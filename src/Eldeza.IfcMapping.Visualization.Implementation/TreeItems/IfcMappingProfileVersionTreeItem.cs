/*
 * Tree node for one IFC schema version, holding class translation rules as its children. It keeps
 * a count of how many children use each IFC object class, and sibling-uniqueness checks read these
 * counts. The counts are rebuilt only in UpdateIfcClassEntriesAvailability. That runs when this
 * node's own children change, after which every child refreshes its class entries and rechecks its
 * errors. Between rebuilds the counts can lag behind a child's edited class.
 */
#nullable enable

using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input.TreeViewItem;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using System.Collections.Generic;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems;

internal sealed class IfcMappingProfileVersionTreeItem :
    TemplateConfigurationTreeViewItemBase<IfcMappingProfileClassTranslationRuleTreeItem>,
    IIfcMappingProfileVersionTreeItem
{
    /// <summary>
    /// Per-class usage counts for the children; empty until the first update.
    /// </summary>
    private readonly IfcObjectClassUsageCounter _ifcObjectClassUsageCounter = new();

    public IfcMappingProfileVersionTreeItem(
        [NotNull] string                           name,
        [NotNull] IIfcMappingProfileRootTreeItem   parent,
        IfcVersion                   schemaVersion):
        base(name, parent)
    {
        Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));

        SchemaVersion = schemaVersion;
        // Subscribed at construction, so structure changes are tracked for the node's whole life.
        TreeStructureChanged += (_, eventArgs) => OnTreeStructureChanged(eventArgs);
    }

    public IfcVersion SchemaVersion { get; }

    /// <summary>
    /// The owner's own use is subtracted. Example: children using [Wall, Wall, Slab] give true for
    /// a Wall owner asking about Wall (2 − 1 = 1) and false for the Slab owner asking about Slab (1
    /// − 1 = 0).
    /// </summary>
    public bool IsIfcObjectClassUsedBySibling([NotNull] IIfcMappingProfileClassTranslationRuleTreeItem owner,
                                              IfcObjectClass                                            objectClass)
    {
        Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));
        var isUsedByOwner = owner.IfcObjectClass.Class.Equals(objectClass);
        return _ifcObjectClassUsageCounter.IsUsedByOther(objectClass, isUsedByOwner);
    }

    /// <summary>
    /// The counts are rebuilt first, so each child reads fresh counts when it updates its class
    /// entries.
    /// </summary>
    internal void UpdateIfcClassEntriesAvailability()
    {
        _ifcObjectClassUsageCounter.Update(Items);

        foreach (IfcMappingProfileClassTranslationRuleTreeItem item in Items)
        {
            item.UpdateIfcClassEntriesAvailability();
        }
    }

    private void OnTreeStructureChanged(TreeStructureChangedEventArgs eventArgs)
    {
        // Changes under deeper nodes are ignored; only a change to this node's own children
        // triggers recounting.
        if (!ReferenceEquals(eventArgs.ChangedParent, this))
        {
            return;
        }

        UpdateIfcClassEntriesAvailability();

        // Errors are rechecked after the counts are rebuilt, so duplicate detection uses the new
        // structure.
        foreach (IfcMappingProfileClassTranslationRuleTreeItem item in Items)
        {
            item.CheckForOwnErrors();
        }
    }

    /// <summary>
    /// Maps each object class to the number of children using it, keyed by the class's own equality
    /// and hash.
    /// </summary>
    private sealed class IfcObjectClassUsageCounter
    {
        private readonly Dictionary<IfcObjectClass, int> _usageCounts = new();

        /// <summary>
        /// A class missing from the map counts as 0. An owner not using the class subtracts
        /// nothing, so 0 − 0 gives false.
        /// </summary>
        public bool IsUsedByOther(IfcObjectClass objectClass,
                                  bool           isUsedByOwner)
        {
            var usageCount = _usageCounts.GetValueOrDefault(objectClass, 0);
            var ownerUsageCount = isUsedByOwner ? 1 : 0;

            return usageCount - ownerUsageCount > 0;
        }

        /// <summary>
        /// Clears and recounts from scratch. Example: three children using [A, A, B] store A = 2
        /// and B = 1.
        /// </summary>
        public void Update([NotNull] IReadOnlyCollection<IIfcMappingProfileClassTranslationRuleTreeItem> items)
        {
            Guard.ThrowIf.Argument.IsNull(items, nameof(items));

            _usageCounts.Clear();

            foreach (IIfcMappingProfileClassTranslationRuleTreeItem item in items)
            {
                IfcObjectClass objectClass = item.IfcObjectClass.Class;
                _usageCounts[objectClass] = _usageCounts.GetValueOrDefault(objectClass, 0) + 1;
            }
        }
    }
}
