using System.Collections.Immutable;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
/// Корневая строка контроллера в дереве шаблона с заполнением его портов.
/// </summary>
internal sealed class TemplateControllerRow : ItemComposite, ITemplateTreeRow
{
    private readonly ControllerLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit> _layout;
    private readonly ITemplateTreeCommands _commands;

    public TemplateControllerRow(
        ControllerLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit> layout,
        ITemplateTreeCommands commands)
    {
        Guard.ThrowIf.Argument.IsNull(layout, nameof(layout));
        Guard.ThrowIf.Argument.IsNull(commands, nameof(commands));

        _layout = layout;
        _commands = commands;
        // This is fixed at construction, so a later change to TakesModules is not reflected until
        // the row is rebuilt.
        ModuleHost = layout.TakesModules ? layout.Unit : null;
    }

    /// <summary>
    /// Установка контроллера, если он принимает модули; иначе null.
    /// </summary>
    public DbAsuNodeTemplateUnit? ModuleHost { get; }

    /// <summary>
    /// Наименование и заполнение контроллера.
    /// </summary>
    public override string Text => $"{_layout.Unit.Title} ({FillText.Load(_layout.TotalUsed, _layout.TotalCapacity)})";

    /// <summary>
    /// При переполнении заполнение краснеет.
    /// </summary>
    public override CwColor TextColor => _layout.Fill.IsOverloaded ? CwColors.DarkRed : base.TextColor;

    /// <summary>
    /// Значки устройства контроллера.
    /// </summary>
    public override IEnumerable<Enum> Images => (_layout.Device as IItem)?.Images ?? Array.Empty<Enum>();

    /// <summary>
    /// Ключ строки.
    /// </summary>
    public TemplateRowKey Key => new(typeof(TemplateControllerRow), _layout.Unit.UnitId, 0, null);

    /// <summary>
    /// Корневая строка: родителя нет.
    /// </summary>
    public TemplateRowKey? ParentKey => null;

    /// <summary>
    /// Сигналы, проложенные на контроллере.
    /// </summary>
    public ImmutableArray<AsuTemplateConnection> Signals => _layout.Signals;

    /// <summary>
    /// На строке контроллера перетаскивание подключает сигнал к контроллеру.
    /// </summary>
    public TemplatePlace? DropPlace => new(_layout.Unit, 0);

    /// <summary>
    /// Строка раскрыта по умолчанию.
    /// </summary>
    public bool ExpandedByDefault => true;

    /// <summary>
    /// Установка контроллера, если он сам модуль; иначе null.
    /// </summary>
    public DbAsuNodeTemplateUnit? Module => _layout.IsModule ? _layout.Unit : null;

    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        => TemplateTreeMenu.Of(this, _commands, isReadOnly);

    /// <summary>
    /// With a multi-selection the menu is built from all selected items instead of from this row.
    /// </summary>
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjects, nameof(selectedObjects));

        return TemplateTreeMenu.Of(selectedObjects.ToImmutableArray(), _commands, isReadOnly);
    }
}
