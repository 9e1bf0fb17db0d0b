/*
 * Carries a parent row key and the shared tree commands into row constructors; Under keeps the
 * same commands and replaces only the parent key.
 */
#nullable enable

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

internal sealed class TemplateRowPlace
{
    public TemplateRowPlace(TemplateRowKey parentKey, ITemplateTreeCommands commands)
    {
        Guard.ThrowIf.Argument.IsNull(commands);
        ParentKey = parentKey;
        Commands = commands;
    }

    public TemplateRowKey ParentKey { get; }

    public ITemplateTreeCommands Commands { get; }

    public TemplateRowPlace Under(TemplateRowKey parentKey) => new(parentKey, Commands);
}
