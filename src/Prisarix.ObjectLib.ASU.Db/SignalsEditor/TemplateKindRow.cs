using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
/// ذڑذ¾ذ½ر‚ر€ذ¾ذ»ذ»ذµر€/ذ¼ذ¾ذ´رƒذ»رŒ. ذ،ذ¾ذ±رپر‚ذ²ذµذ½ذ½ر‹ذµ رپذ¸ذ³ذ½ذ°ذ»ر‹ (unit 0, ذ؟ذ¾ر€رچذ³ ذ²ذ½ذµ ذ¼ذ¾ذ´رƒذ»ذµذ¹) ذ±ذµذ· ذ؛ذ¾ذ½ر‚رژذ¶ذ°: رپذ°ذ¼ذ¸ ذ¿ط¸ ذ. عذ¸ذ½ذ½ر‹ذµ ذ¸ذ¼ذµرژر‚ رگر‚ ذ¿ذ¾ر€رڈذ´ذ¾ذ؛.
/// </summary>
internal sealed class TemplateKindRow : Prisarix.Studio.Tree.ItemComposite, ITemplateTreeRow, IKeyedRow<TemplateRowKey>
{
	/// <summary>
	/// Kind, device and place are fixed for the row's lifetime; the row is rebuilt rather than
	/// updated when the fill changes.
	/// </summary>
	private readonly KindFill<AsuTemplateConnection> _kind;
	private readonly DbAsuNodeTemplateUnit _device;
	private readonly TemplateRowKey _parentKey;
	private readonly ITemplateTreeCommands _commands;

	/// <summary>
	/// ذ¡ر‚ر€ذ¾ذ؛ذ° ذ³ر€رƒذ؟ذ؟ر‹ رƒذ·ذ»ذ°/ذ¼ذ¾ذ´رƒذ»رڈ ذ؟ذ¾ ذ¾رپذ¾ذ±ذµذ½ذ½ذ¾رپر‚ذ¸ ذ¿ذ¾ر€رڈذ´ذ؛ذ°.
	/// </summary>
	public TemplateKindRow(KindFill<AsuTemplateConnection> kind, DbAsuNodeTemplateUnit device, TemplateRowPlace place)
	{
		Guard.ThrowIf.Argument.IsNull(kind);
		Guard.ThrowIf.Argument.IsNull(device);
		Guard.ThrowIf.Argument.IsNull(place);

		_kind = kind;
		_device = device;
		_parentKey = place.ParentKey;
		_commands = place.Commands;
	}

	/// <inheritdoc/>
	public override string Text => $"{_kind.Kind.Title}: {_kind.Used}/{_kind.Capacity}";

	/// <inheritdoc/>
	public override Prisarix.Utils.CwColor TextColor => _kind.IsOverloaded ? Prisarix.Utils.CwColors.DarkRed : base.TextColor;

	/// <inheritdoc/>
	public override IEnumerable<Enum> Images => _kind.Kind.Type?.Images ?? Array.Empty<Enum>();

	/// <inheritdoc/>
	public TemplateRowKey Key => new(GetType(), _device.UnitId, 0, _kind.Kind);

	/// <inheritdoc/>
	public TemplateRowKey? ParentKey => _parentKey;

	/// <summary>
	/// ذ¡ذ¸ذ³ذ½ذ°ذ»ر‹ رƒذ»ذ°/ذ¼ذ¾ذ´رƒذ»رڈ ذ´ذ°ذ½ذ½ذ¾ذ³ذ¾ ر‚ذ¸ذ؟ذ°.
	/// </summary>
	public ImmutableArray<AsuTemplateConnection> Signals => _kind.Signals;

	/// <summary>
	/// Rزƒذ´ذ° رپذ²رڈذ·ر‹ذ²ذ°رژر‚رپرڈ ذ½ذ¾ذ²ر‹ذµ ر‚ذ°ذ؛ذ¸ذµ ذ¶ذµ رپذ¸ذ³ذ½ذ°ذ»ر‹ رƒذ·ذ»ذ°: ذ»رژذ±ذ¾ذµ ذ¼ذµرپر‚ذ¾ ر‚ذ¸ذ؟ذ° ذ² ذ·ذ¾ذ½ذµ رƒذ·ذ»ذ° â€” رپر€ذ°ذ·رƒ ذ؟ذ¾ ذ؟ذ¾ر€رڈذ´ذ؛رƒ.
	/// </summary>
	public TemplatePlace? DropPlace => new(_device, 0);

	/// <summary>
	/// ذ§ر‚ذ¾ ذ؟رƒرپر‚ذ¾ ذ²رپ ر€ذ°رپذ؛ر€ر‹ر‚ر‹.
	/// </summary>
	public bool CanDisconnect => !Signals.IsEmpty;

	/// <summary>
	/// ذ ذ°ذ·ذ²ذ¾ر€ذ°ر‡ذ¸ذ²ذ°ر‚رŒ ار€رƒذ؟ذ؟ر‹: رپذ¸ذ³ذ½ذ°ذ»ر‹ رƒذ·ذ»ذ°/ذ¼ذ¾ذ´رƒذ»رڈ ذ²ذ¸ذ´ذ½ر‹ رپر€ذ°ذ·رƒ.
	/// </summary>
	public bool ExpandedByDefault => true;

	/// <inheritdoc/>
	public override List<Prisarix.Studio.Tree.ContextMenuCommandItem> GetMenuItems(bool isReadOnly) =>
		TemplateTreeMenu.Of(this, _commands, isReadOnly);

	/// <inheritdoc/>
	public override IEnumerable<Prisarix.Studio.Tree.ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<Prisarix.Studio.Tree.IItem> selectedObjects)
	{
		Guard.ThrowIf.Argument.IsNull(selectedObjects);

		// Multi-selection menus are built from all selected items, not only this row.
		return TemplateTreeMenu.Of(selectedObjects.ToImmutableArray(), _commands, isReadOnly);
	}
}
