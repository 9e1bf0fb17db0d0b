/*
 * Shows one device port as a tree row, with the modules and signals on it. The caption comes from
 * FillText.PortCaption using the port's addresses and free state, and the row turns dark red when
 * the port is overloaded. Its key is built from the unit id and port id. Drop and hang places are
 * offered only for positive port ids.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor
{
  /// <summary>
  /// Row of the device port and the modules standing on it.
  /// </summary>
  internal sealed class TemplatePortRow : ItemComposite, ITemplateTreeRow, IKeyedRow<TemplateRowKey>
  {
    private readonly DevicePort<AsuTemplateConnection> _port;
    private readonly DbAsuNodeTemplateUnit _device;
    /// <summary>
    /// Module titles on this port are read once at construction, so the row doesn't follow later
    /// changes.
    /// </summary>
    private readonly ImmutableArray<string> _modules;
    private readonly bool _takesModules;
    private readonly TemplateRowKey _parentKey;
    private readonly ITemplateTreeCommands _commands;

    public TemplatePortRow(
      DevicePort<AsuTemplateConnection> port, DbAsuNodeTemplateUnit device, PortModules modules, TemplateRowPlace place)
    {
      Guard.ThrowIf.Argument.IsNull(port, nameof(port));
      Guard.ThrowIf.Argument.IsNull(device, nameof(device));
      Guard.ThrowIf.Argument.IsNull(modules, nameof(modules));
      Guard.ThrowIf.Argument.IsNull(place, nameof(place));
      _port = port;
      _device = device;
      _modules = modules.TitlesOn(port);
      _takesModules = modules.TakesModules;
      _parentKey = place.ParentKey;
      _commands = place.Commands;
    }

    /// <summary>
    /// Ports that take many signals list only the module titles. Other ports list the module titles
    /// followed by their signal titles. Address capacity, addresses taken and the free flag
    /// complete the caption.
    /// </summary>
    public override string Text
      => FillText.PortCaption(_port.Label, _port.TakesMany
          ? _modules
          : _modules.AddRange(_port.Signals.Select(placed => placed.Signal.Title)),
        _port.AddressCapacity, _port.AddressesTaken, _port.IsFree);

    public override CwColor TextColor
      => _port.IsOverloaded ? CwColors.DarkRed : base.TextColor;

    public override IEnumerable<System.Enum> Images
    {
      get
      {
        // A single-signal port holding exactly one signal shows that signal's device icon.
        // Otherwise the port type's icon is used, or none if the source is not an IItem.
        object source = _port is { TakesMany: false, Signals.Length: 1 } ? _port.Signals[0].Signal.Device : _port.Type;

        return source is IItem item ? item.Images : System.Array.Empty<System.Enum>();
      }
    }

    /// <summary>
    /// The type and port id keep this key apart from the module row of the same unit, which uses
    /// its own type and port 0.
    /// </summary>
    public TemplateRowKey Key
      => new TemplateRowKey(typeof(TemplatePortRow), _device.UnitId, _port.Id, null);

    public TemplateRowKey? ParentKey
      => _parentKey;

    public ImmutableArray<AsuTemplateConnection> Signals
      => _port.Signals.Select(placed => placed.Signal).ToImmutableArray();

    /// <summary>
    /// Ports with id 0 or below take no drops. For example, port 3 gives the place on port 3, and
    /// port 0 gives null.
    /// </summary>
    public TemplatePlace? DropPlace
      => _port.Id > 0 ? new TemplatePlace(_device, _port.Id) : null;

    /// <summary>
    /// Disconnect is offered only when the port is not free.
    /// </summary>
    public bool CanDisconnect
      => !_port.IsFree;

    /// <summary>
    /// A module can be hung here only if the device takes modules and the port id is positive.
    /// </summary>
    public TemplatePlace? HangPlace
      => _takesModules && _port.Id > 0 ? new TemplatePlace(_device, _port.Id) : null;

    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
      => TemplateTreeMenu.Of(this, _commands, isReadOnly);

    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
      Guard.ThrowIf.Argument.IsNull(selectedObjects, nameof(selectedObjects));
      return TemplateTreeMenu.Of(ImmutableArray.ToImmutableArray(selectedObjects), _commands, isReadOnly);
    }
  }
}
