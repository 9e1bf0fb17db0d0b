using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor;

/// <summary>
/// What identifies a row of the links tree: the row's type, the device's <c>UnitId</c>, and a
/// port's id with its kind.
/// </summary>
public readonly record struct TemplateRowKey(Type Row, int UnitId, int Id, PortKind? Kind);

/// <summary>
/// Where a row sits in the tree: the key of its parent, and the commands its menu acts through.
/// </summary>
internal sealed class TemplateRowPlace
{
    public TemplateRowPlace(TemplateRowKey parentKey, ITemplateTreeCommands commands)
    {
        Guard.ThrowIf.Argument.IsNull(commands);

        ParentKey = parentKey;
        Commands  = commands;
    }

    public TemplateRowKey ParentKey { get; }
    public ITemplateTreeCommands Commands { get; }

    /// <summary>
    /// A child place keeps the same commands and changes only the parent key.
    /// </summary>
    public TemplateRowPlace Under(TemplateRowKey parentKey) => new(parentKey, Commands);
}
