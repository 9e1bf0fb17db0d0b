/*
 * A tree row that groups unconnected signals of one port kind under a given parent. It shows the
 * kind title and the signal count, so three signals read as the title followed by ": 3".
 */
#nullable enable

using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

internal sealed class UnconnectedKindRow : ItemComposite, ITemplateTreeRow, IKeyedRow<TemplateRowKey>
{
    private readonly PortKind _kind;

    public UnconnectedKindRow(PortKind kind, ImmutableArray<AsuTemplateConnection> signals, TemplateRowKey parentKey)
    {
        Guard.ThrowIf.Argument.IsNull(kind);
        _kind = kind;
        Signals = signals;
        ParentKey = parentKey;
    }

    public override string Text => $"{_kind.Title}: {Signals.Length}";

    public override IEnumerable<Enum> Images => _kind.Type is IItem item ? item.Images : Array.Empty<Enum>();

    /// <summary>
    /// Unit and id are zero, so only the kind tells sibling group rows apart.
    /// </summary>
    public TemplateRowKey Key => new(typeof(UnconnectedKindRow), 0, 0, _kind);

    public TemplateRowKey? ParentKey { get; }

    public ImmutableArray<AsuTemplateConnection> Signals { get; }

    /// <summary>
    /// The drop place is the same new(null, 0) value that UnconnectedRow uses.
    /// </summary>
    public TemplatePlace? DropPlace => new(null, 0);

    public bool ExpandedByDefault => true;

    /// <summary>
    /// Both menu overloads return empty lists, so this row offers no commands.
    /// </summary>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) =>
        new();

    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects) =>
        new List<ContextMenuCommandItem>();
}
