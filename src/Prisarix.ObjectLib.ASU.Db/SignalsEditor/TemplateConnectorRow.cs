using System.Collections.Immutable;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
/// Точка подключения модуля в дереве шаблона.
/// Строка-лист: своих сигналов нет.
/// </summary>
internal sealed class TemplateConnectorRow : ItemComposite, ITemplateTreeRow
{
    private readonly Connector _connector;
    private readonly DbAsuNodeTemplateUnit _module;
    private readonly ConnectorHost _host;
    private readonly TemplateRowKey _parentKey;

    public TemplateConnectorRow(
        Connector connector,
        DbAsuNodeTemplateUnit module,
        ConnectorHost host,
        TemplateRowKey parentKey)
    {
        // Only the module is guarded here, because Key dereferences it. The connector, host and
        // parent key are stored as given.
        Guard.ThrowIf.Argument.IsNull(module, nameof(module));

        _connector = connector;
        _module = module;
        _host = host;
        _parentKey = parentKey;
    }

    /// <summary>
    /// Подпись точки подключения.
    /// </summary>
    public override string Text => FillText.ConnectorCaption(_connector, _host, ImmutableArray<string>.Empty);

    /// <summary>
    /// Приглушённый цвет строки.
    /// </summary>
    public override CwColor TextColor => CwColors.DimGray;

    /// <summary>
    /// Значки типа подключения; пусто, если тип не задан.
    /// </summary>
    public override IEnumerable<Enum> Images => _connector.Connection.ConnectionType()?.Images ?? Array.Empty<Enum>();

    /// <summary>
    /// Ключ строки.
    /// </summary>
    public TemplateRowKey Key => new(typeof(TemplateConnectorRow), _module.UnitId, _connector.Connection.TrainId, null);

    /// <summary>
    /// Ключ строки модуля.
    /// </summary>
    public TemplateRowKey? ParentKey => _parentKey;

    /// <summary>
    /// Строка-лист: своих сигналов нет.
    /// </summary>
    public ImmutableArray<AsuTemplateConnection> Signals => ImmutableArray<AsuTemplateConnection>.Empty;
}
