using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Studio.Tree;

using System.Collections.Immutable;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor;

/// <summary>
/// Строка гнезда шаблонной платы в исходном дереве редактора.
/// </summary>
internal sealed class TemplateConnectorRow : ItemComposite, ITemplateTreeRow
{
    private readonly Connector _connector;
    private readonly DbAsuNodeTemplateUnit _module;
    private readonly ConnectorHost _host;
    private readonly TemplateRowKey _parentKey;

    /// <param name="connector">
    /// Гнездо платы со своим носителем.
    /// </param>
    /// <param name="module">
    /// Шаблонная плата, которой принадлежит гнездо.
    /// </param>
    /// <param name="host">
    /// Носитель гнезда.
    /// </param>
    /// <param name="parentKey">
    /// Ключ строки носителя.
    /// </param>
    public TemplateConnectorRow(Connector connector, DbAsuNodeTemplateUnit module,
        ConnectorHost host, TemplateRowKey parentKey)
    {
        // Only the module is checked here; the key and the caption both read from the connector
        // and module passed in.
        Guard.ThrowIf.Argument.IsNull(module);
        _connector = connector;
        _module = module;
        _host = host;
        _parentKey = parentKey;
    }

    /// <summary>
    /// Наименование для вывода в списке.
    /// </summary>
    public override string Text => FillText.ConnectorCaption(_connector, _host);

    /// <summary>
    /// Цвет наименования в дереве: гнездо выводится серым.
    /// </summary>
    public override Utils.CwColor TextColor => Utils.CwColors.DimGray;

    /// <summary>
    /// Набор графических объектов, отображающих объект.
    /// </summary>
    public override IEnumerable<Enum> Images => _connector.Connection.ConnectionType()?.Images
        ?? [];

    /// <summary>
    /// Ключ строки на своем уровне.
    /// </summary>
    public TemplateRowKey Key => new(typeof(TemplateConnectorRow), _module.UnitId, _connector.Connection.TrainId, null);

    /// <summary>
    /// Ключ строки носителя.
    /// </summary>
    public TemplateRowKey? ParentKey => _parentKey;

    /// <summary>
    /// Шлейфов у гнезда нет.
    /// </summary>
    public ImmutableArray<AsuTemplateConnection> Signals => [];
}
