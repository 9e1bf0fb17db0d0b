using Prisarix.ObjectLib.ASU.Db.Rows;

using System.Collections.Immutable;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor;

/// <summary>
/// Строка исходного дерева редактора узла АСУ, ключом которой служит строка шаблона.
/// </summary>
internal interface ITemplateTreeRow : IKeyedRow<TemplateRowKey>
{
    /// <summary>
    /// Ключ строки родителя в дереве исходных сигналов, пустой для строки верхнего уровня.
    /// </summary>
    TemplateRowKey? ParentKey { get; }

    /// <summary>
    /// Шлейфы строки, из которых строятся строки дерева приемника.
    /// </summary>
    ImmutableArray<AsuTemplateConnection> Signals { get; }

    /// <summary>
    /// Место, к которому привязываются шлейфы этой строки, пустое по умолчанию.
    /// </summary>
    TemplatePlace? DropPlace => null;

    /// <summary>
    /// Можно ли шлейфы этой строки отключить; по умолчанию нельзя.
    /// </summary>
    bool CanDisconnect => false;

    /// <summary>
    /// Носитель плат, к которому относится строка, пустой по умолчанию.
    /// </summary>
    DbAsuNodeTemplateUnit ModuleHost => null;

    /// <summary>
    /// Плата строки, пустая по умолчанию.
    /// </summary>
    DbAsuNodeTemplateUnit Module => null;

    /// <summary>
    /// Место, на которое навешиваются платы, пустое по умолчанию.
    /// </summary>
    TemplatePlace? HangPlace => null;
}
