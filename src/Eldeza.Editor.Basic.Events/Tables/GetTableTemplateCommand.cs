/*
 * Requests the table template of a table view profile as a fallible repository command whose
 * output is a TableTemplate.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Tables;
public sealed class GetTableTemplateCommand : IFallibleRepositoryCommand<TableTemplate>
{
    public GetTableTemplateCommand(ProductId tableViewProfileId)
    {
        TableViewProfileId = tableViewProfileId;
    }

    public string Name => Strings.GetTableTemplateCommand;

    /// <summary>
    /// Identifier typed as ProductId, stored without any check.
    /// </summary>
    public ProductId TableViewProfileId { get; }
}
