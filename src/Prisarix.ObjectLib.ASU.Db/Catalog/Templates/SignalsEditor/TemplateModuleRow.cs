using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Platform;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor;

/// <summary>
/// A module in the template links tree: a catalog device with the fill of its ports and the
/// signals they carry.
/// </summary>
internal sealed class TemplateModuleRow : ItemComposite, ITemplateTreeRow, IKeyedRow<TemplateRowKey>
{
	private readonly DbAsuNodeTemplateUnit _unit;
	private readonly ModuleLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit>? _layout;
	private readonly TemplateRowKey? _parentKey;
	private readonly ITemplateTreeCommands _commands;

	public TemplateModuleRow(DbAsuNodeTemplateUnit unit, ModuleLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit>? layout, TemplateRowKey? parentKey, ITemplateTreeCommands commands)
	{
		Guard.ThrowIf.Argument.IsNull(unit);
		Guard.ThrowIf.Argument.IsNull(commands);

		_unit = unit;
		_layout = layout;
		_parentKey = parentKey;
		_commands = commands;
	}

	/// <summary>A module without a layout has no ports, so it shows no fill either.</summary>
	public override string Text => _layout is null
		? _unit.Title
		: _unit.Title + " (" + FillText.Load(_layout.Fill.Used, _layout.Fill.Capacity) + ")";

	/// <summary>
	/// A module with no layout is shown in red as well as one whose layout needs attention.
	/// </summary>
	public override CwColor TextColor => _layout is null || _layout.NeedsAttention
		? CwColors.DarkRed
		: base.TextColor;

	public override IEnumerable<Enum> Images => _unit.CatalogDevice is IItem item ? item.Images : [];

	/// <summary>
	/// Modules are keyed by UnitId alone, so Id is always 0 and Kind null; the key stays the same
	/// across rebuilds.
	/// </summary>
	public TemplateRowKey Key => new(typeof(TemplateModuleRow), UnitId: _unit.UnitId, Id: 0, Kind: null);

	public TemplateRowKey? ParentKey => _parentKey;

	/// <summary>
	/// Without a layout a module carries no signals and gives an empty array, never null.
	/// </summary>
	public ImmutableArray<AsuTemplateConnection> Signals => _layout?.Signals ?? [];

	/// <summary>Dropping onto a laid-out module means its port <c>0</c>.</summary>
	public TemplatePlace? DropPlace => _layout is null ? null : new(_unit, 0);

	public bool ExpandedByDefault => true;

	public DbAsuNodeTemplateUnit Module => _unit;

	public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		=> TemplateTreeMenu.Of(this, _commands, isReadOnly);

	/// <summary>
	/// With several rows selected, the menu is built from the whole selection rather than this row.
	/// </summary>
	public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
	{
		Guard.ThrowIf.Argument.IsNull(selectedObjects);

		return TemplateTreeMenu.Of(selectedObjects.ToImmutableArray(), _commands, isReadOnly);
	}
}
