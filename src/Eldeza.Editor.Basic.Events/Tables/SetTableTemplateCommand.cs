/*
 * Carries a replacement table template for a table view profile as a fallible repository command
 * with empty output, the write counterpart of GetTableTemplateCommand.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Tables;
public sealed class SetTableTemplateCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public SetTableTemplateCommand(ProductId tableViewProfileId, TableTemplate template)
    {
        // A null template throws here, so Template is never null afterwards.
        Guard.ThrowIf.Argument.IsNull(template);

        TableViewProfileId = tableViewProfileId;
        Template = template;
    }

    public string Name => Strings.SetTableTemplateCommand;

    public ProductId TableViewProfileId { get; }
    public TableTemplate Template { get; }
}
