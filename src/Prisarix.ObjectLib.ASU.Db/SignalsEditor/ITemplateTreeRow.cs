using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
/// Строка дерева шаблона: контроллер, модуль, точка подключения или сигнал.
/// </summary>
internal interface ITemplateTreeRow : IKeyedRow<TemplateRowKey>
{
    /// <summary>
    /// Ключ родительской строки; null — корневая строка.
    /// </summary>
    TemplateRowKey? ParentKey { get; }

    /// <summary>
    /// Сигналы этой строки.
    /// </summary>
    ImmutableArray<AsuTemplateConnection> Signals { get; }

    /// <summary>
    /// Место, на которое сигнал подключается перетаскиванием на эту строку. По умолчанию нет.
    /// </summary>
    public TemplatePlace? DropPlace => null;

    /// <summary>
    /// Можно ли отключить эту строку. По умолчанию нельзя.
    /// </summary>
    public bool CanDisconnect => false;

    /// <summary>
    /// Контроллер, принимающий модули. По умолчанию нет.
    /// </summary>
    public DbAsuNodeTemplateUnit? ModuleHost => null;

    /// <summary>
    /// Модуль этой строки. По умолчанию нет.
    /// </summary>
    public DbAsuNodeTemplateUnit? Module => null;

    /// <summary>
    /// Место, в которое подключён сигнал этой строки. По умолчанию нет.
    /// </summary>
    public TemplatePlace? HangPlace => null;
}
