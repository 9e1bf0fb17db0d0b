/*
 * A tree row for one template signal, shown either loose or placed on a port. The first
 * constructor takes the signal directly with an empty address. The second unpacks a placed port
 * signal, marks the row as being on a port and keeps its address. The row takes its parent key and
 * commands from the place, builds its own key from the signal, and hands both menu overloads to
 * TemplateTreeMenu with the shared commands.
 */
#nullable enable

using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

internal sealed class TemplateSignalRow : Item, ITemplateTreeRow, IKeyedRow<TemplateRowKey>
{
    private readonly AsuTemplateConnection _signal;

    private readonly bool _isOverflow;

    private readonly bool _isOnPort;

    private readonly string _address;

    private readonly ITemplateTreeCommands _commands;

    public TemplateSignalRow(
        AsuTemplateConnection signal,
        TemplatePlace? dropPlace,
        bool isOverflow,
        TemplateRowPlace place)
    {
        Guard.ThrowIf.Argument.IsNull(place);
        _signal = signal;
        DropPlace = dropPlace;
        _isOverflow = isOverflow;
        _address = string.Empty;
        ParentKey = place.ParentKey;
        _commands = place.Commands;
    }

    /// <summary>
    /// The overflow flag comes from LacksAddress, so a placed signal without an address is drawn in
    /// dark red and can still be disconnected.
    /// </summary>
    public TemplateSignalRow(
        PortSignal<AsuTemplateConnection> placed,
        TemplatePlace? dropPlace,
        TemplateRowPlace place)
        : this(placed.Signal, dropPlace, placed.LacksAddress, place)
    {
        Guard.ThrowIf.Argument.IsNull(place);
        _isOnPort = true;
        _address = placed.Address;
    }

    /// <summary>
    /// With an address the text is address, dash and title: an address "A1" gives "A1 — " followed
    /// by the title. With the empty address only the title is shown.
    /// </summary>
    public override string Text => _address.Length > 0 ? _address + " — " + _signal.Title : _signal.Title;

    public override CwColor TextColor => _isOverflow ? CwColors.DarkRed : base.TextColor;

    public override IEnumerable<Enum> Images => _signal.Device is IItem item ? item.Images : Array.Empty<Enum>();

    /// <summary>
    /// The unit id and the connection's train id identify the signal row, and the kind stays null.
    /// </summary>
    public TemplateRowKey Key => new(typeof(TemplateSignalRow), _signal.Unit.UnitId, _signal.Connection.TrainId, null);

    public TemplateRowKey? ParentKey { get; }

    public ImmutableArray<AsuTemplateConnection> Signals => ImmutableArray.Create(_signal);

    public TemplatePlace? DropPlace { get; }

    /// <summary>
    /// Disconnect is offered only for overflow signals or for signals placed on a port.
    /// </summary>
    public bool CanDisconnect => _isOverflow || _isOnPort;

    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) =>
        TemplateTreeMenu.Of(this, _commands, isReadOnly);

    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(
        bool isReadOnly,
        List<IItem> selectedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjects);

        return TemplateTreeMenu.Of(selectedObjects.ToImmutableArray(), _commands, isReadOnly);
    }
}
