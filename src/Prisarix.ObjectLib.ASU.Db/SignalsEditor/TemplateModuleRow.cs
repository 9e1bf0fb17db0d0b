/*
 * Shows one standing module of the template composition as a tree row. It shows the title, the
 * module's fill when a layout is known, and a warning colour. Its key is built from the unit id,
 * and its parent key comes from the caller. Its context menus come from TemplateTreeMenu with the
 * commands passed in.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor
{
  /// <summary>
  /// Row of a standing module of the composition.
  /// </summary>
  internal sealed class TemplateModuleRow : ItemComposite, ITemplateTreeRow, IKeyedRow<TemplateRowKey>
  {
    private readonly DbAsuNodeTemplateUnit _unit;
    /// <summary>
    /// May be null: the row then shows only the title, has no signals and offers no drop place.
    /// </summary>
    private readonly Wiring.Layout.ModuleLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit>? _layout;
    private readonly TemplateRowKey? _parentKey;
    private readonly ITemplateTreeCommands _commands;

    public TemplateModuleRow(
      DbAsuNodeTemplateUnit unit, Wiring.Layout.ModuleLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit>? layout, TemplateRowKey? parentKey,
      ITemplateTreeCommands commands)
    {
      Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
      Guard.ThrowIf.Argument.IsNull(commands, nameof(commands));
      _unit = unit;
      _layout = layout;
      _parentKey = parentKey;
      _commands = commands;
    }

    /// <summary>
    /// With a layout, the text from FillText.Load(used, capacity) is added after the title in
    /// parentheses, so a unit titled A shows "A (" plus that text plus ")".
    /// </summary>
    public override string Text
      => _layout is null
        ? _unit.Title
        : $"{_unit.Title} ({Wiring.Ports.FillText.Load(_layout.Fill.Used, _layout.Fill.Capacity)})";

    /// <summary>
    /// Dark red both when the layout sets NeedsAttention and when there is no layout, because the
    /// pattern only matches a non-null layout.
    /// </summary>
    public override CwColor TextColor
      => _layout is { NeedsAttention: false } ? base.TextColor : CwColors.DarkRed;

    /// <summary>
    /// Uses the icons of the catalog device when that device is an IItem, and none otherwise.
    /// </summary>
    public override IEnumerable<System.Enum> Images
      => _unit.CatalogDevice is IItem device ? device.Images : System.Array.Empty<System.Enum>();

    /// <summary>
    /// Built from the row type, the unit id and port 0 only, so rows for the same unit get equal
    /// keys across rebuilds and their toggled state can be matched.
    /// </summary>
    public TemplateRowKey Key
      => new TemplateRowKey(typeof(TemplateModuleRow), _unit.UnitId, 0, null);

    public TemplateRowKey? ParentKey
      => _parentKey;

    public ImmutableArray<AsuTemplateConnection> Signals
      => _layout?.Signals ?? ImmutableArray<AsuTemplateConnection>.Empty;

    /// <summary>
    /// Drops land on port 0 of the unit, and only when a layout exists.
    /// </summary>
    public TemplatePlace? DropPlace
      => _layout is null ? null : new TemplatePlace(_unit, 0);

    public bool ExpandedByDefault
      => true;

    /// <summary>The composition module the row stands for.</summary>
    public DbAsuNodeTemplateUnit Module
      => _unit;

    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
      => TemplateTreeMenu.Of(this, _commands, isReadOnly);

    /// <summary>
    /// The multi-selection menu is built from all the selected items, not from this row alone.
    /// </summary>
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
      Guard.ThrowIf.Argument.IsNull(selectedObjects, nameof(selectedObjects));
      return TemplateTreeMenu.Of(ImmutableArray.ToImmutableArray(selectedObjects), _commands, isReadOnly);
    }
  }
}
