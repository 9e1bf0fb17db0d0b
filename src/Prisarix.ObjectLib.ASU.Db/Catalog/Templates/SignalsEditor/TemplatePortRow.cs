/*
 * Shows one port of a device as a tree row. Its caption, colour and icon come from the port's live
 * state, while the module titles and whether the device takes modules are read once from
 * PortModules when the row is built. The place supplies the parent key and the commands its menus
 * act through.
 */
using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor;

/// <summary>
/// A port in the template links tree: its address fill and the modules and signals it carries.
/// </summary>
internal sealed class TemplatePortRow : ItemComposite, ITemplateTreeRow, IKeyedRow<TemplateRowKey>
{
	private readonly DevicePort<AsuTemplateConnection> _port;
	private readonly DbAsuNodeTemplateUnit _device;
	private readonly ImmutableArray<string> _modules;	// the titles of the modules on this port
	private readonly bool _takesModules;
	private readonly TemplateRowKey _parentKey;
	private readonly ITemplateTreeCommands _commands;

	public TemplatePortRow(DevicePort<AsuTemplateConnection> port, DbAsuNodeTemplateUnit device, PortModules modules, TemplateRowPlace place)
	{
		Guard.ThrowIf.Argument.IsNull(port);
		Guard.ThrowIf.Argument.IsNull(device);
		Guard.ThrowIf.Argument.IsNull(modules);
		Guard.ThrowIf.Argument.IsNull(place);

		_port = port;
		_device = device;
		// Captured once, so a change to the port's modules shows only in a row built afterwards.
		_modules = modules.TitlesOn(port);
		_takesModules = modules.TakesModules;
		_parentKey = place.ParentKey;
		_commands = place.Commands;
	}

	/// <summary>The port's label, the modules and signals on it, then its address fill.</summary>
	public override string Text => FillText.PortCaption
	(
		_port.Label,
		_port.TakesMany ? _modules : _modules.AddRange(_port.Signals.Select(placed => placed.Signal.Title)),
		_port.AddressCapacity,
		_port.AddressesTaken,
		_port.IsFree
	);

	/// <summary>
	/// Dark red marks an overloaded port, as the module row does for one needing attention.
	/// </summary>
	public override CwColor TextColor => _port.IsOverloaded ? CwColors.DarkRed : base.TextColor;

	/// <summary>
	/// A port that takes one signal and carries exactly one shows that signal's device icon.
	/// Otherwise it shows the port type's icon, and none when neither is an IItem.
	/// </summary>
	public override IEnumerable<Enum> Images => (_port is { TakesMany: false, Signals.Length: 1 }
		? _port.Signals[0].Signal.Device as IItem
		: _port.Type as IItem) is { } item ? item.Images : [];

	/// <summary>
	/// Kind stays null, so ports of one device are told apart only by Id.
	/// </summary>
	public TemplateRowKey Key => new(typeof(TemplatePortRow), UnitId: _device.UnitId, Id: _port.Id, Kind: null);

	public TemplateRowKey? ParentKey => _parentKey;

	public ImmutableArray<AsuTemplateConnection> Signals => [.. _port.Signals.Select(placed => placed.Signal)];

	/// <summary>A port with a positive id is where other devices hang.</summary>
	public TemplatePlace? DropPlace => _port.Id <= 0
		? null
		: new(_device, _port.Id);

	/// <summary>
	/// Disconnect is offered only while something occupies the port.
	/// </summary>
	public bool CanDisconnect => !_port.IsFree;

	/// <summary>
	/// Needs a positive port id, like DropPlace, and ports that take modules. For example, port 3
	/// of such a device gives (device, 3), and port 0 gives null.
	/// </summary>
	public TemplatePlace? HangPlace => _takesModules && _port.Id > 0
		? new(_device, _port.Id)
		: null;

	public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
	{
		return TemplateTreeMenu.Of(this, _commands, isReadOnly);
	}

	/// <summary>
	/// With several rows selected, the menu is built for the whole selection instead of this row.
	/// </summary>
	public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
	{
		Guard.ThrowIf.Argument.IsNull(selectedObjects);

		return TemplateTreeMenu.Of(selectedObjects.ToImmutableArray(), _commands, isReadOnly);
	}
}
